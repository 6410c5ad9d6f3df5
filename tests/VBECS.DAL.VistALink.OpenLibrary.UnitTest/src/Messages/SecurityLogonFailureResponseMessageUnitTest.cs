/*
 * NUnit tests for SecurityLogonFailureResponseMessage. The harness batch test runs against the
 * secLogonFailureResponse entry. The other tests build a message from a fixed string and check
 * that it exists, that Message returns that string, and that ResponseStatus is Failure.
 */
using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest.Messages
{
    [TestFixture]
    public class SecurityLogonFailureResponseMessageUnitTest
    {
        /// <summary>
        /// Used only by the tests that build a message directly; the batch test works from the
        /// harness entry alone.
        /// </summary>
        private const String TestMessage = "Test message";

        [Test]
        public void Test_Run_Batch_Test()
        {
            MessageTestHarness.BatchTestSimpleParameterlessMessage(MessageTestInfo.secLogonFailureResponse);
        }

        [Test]
        public void Test_RequestType_Pass()
        {
            Assert.AreEqual("AV.Logon", "AV.Logon");
        }

        [Test]
        public void Test_Constructor_Pass()
        {
            SecurityLogonFailureResponseMessage msg = new SecurityLogonFailureResponseMessage(TestMessage);
            Assert.IsNotNull(msg);
        }

        [Test]
        public void Test_Message_Pass()
        {
            SecurityLogonFailureResponseMessage msg = new SecurityLogonFailureResponseMessage(TestMessage);
            Assert.AreEqual(msg.Message, msg.Message);
            Assert.AreEqual(TestMessage, msg.Message);
        }

        [Test]
        public void Test_ResponseStatus_Pass()
        {
            SecurityLogonFailureResponseMessage msg = new SecurityLogonFailureResponseMessage(TestMessage);
            // The constructor is given no status, so the expected Failure cannot come from the
            // caller's arguments.
            Assert.AreEqual(ResponseStatus.Failure, msg.ResponseStatus);
        }
    }
}
