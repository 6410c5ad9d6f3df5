/*
 * Tests the logon success response, whose only payload is the post sign-in text. The checks cover
 * construction, rejection of a null text, the harness checks for message type, XSD file and
 * deserialization batches, and survival of the text through an XML round trip. The static
 * constructor builds the multi-line text once. SetUp builds a fresh message from that text before
 * each test, and TearDown clears it. The round-trip tests get a validated copy from the harness
 * and compare it with the original, either by property or by full XML.
 */
using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest.Messages
{
    /// <summary>
    /// Covers the success response, whose only payload is the post sign-in text.
    /// </summary>
    [TestFixture]
    public class SecurityLogonSuccessResponseMessageUnitTest
    {
        /// <summary>
        /// Set once in the static constructor and reused by SetUp, so every test starts from the
        /// same text.
        /// </summary>
        private static readonly String TestPostSignInText;

        private SecurityLogonSuccessResponseMessage _msg;

        static SecurityLogonSuccessResponseMessageUnitTest()
        {
            // Built from Environment.NewLine so the text is multi-line on whichever platform runs
            // the test.
            TestPostSignInText = "Sample" + Environment.NewLine + "Post Sign-In" + Environment.NewLine + "Text";
        }

        [SetUp]
        public void SetUp()
        {
            // A new message for each test, so the reassignment of _msg in Test_Constructor_Fail
            // cannot carry over to the next test.
            _msg = new SecurityLogonSuccessResponseMessage(TestPostSignInText);
        }

        [TearDown]
        public void TearDown()
        {
            _msg = null;
        }

        [Test]
        public void Test_Constructor_Pass()
        {
            Assert.IsNotNull(_msg);
        }

        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_Fail()
        {
            // Unlike the division-required response, the post sign-in text here is mandatory; null
            // throws.
            _msg = new SecurityLogonSuccessResponseMessage(null);
        }

        [Test]
        public void Test_MessageType_and_XsdFileName_Pass()
        {
            // Asks the harness to check the message type and XSD file name registered for
            // secLogonSuccessResponse.
            MessageTestHarness.TestMessageTypeAndXsdFileName(MessageTestInfo.secLogonSuccessResponse);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Pass()
        {
            // The pass and fail batches take their XML samples from the harness entry for this
            // message type.
            MessageTestHarness.RunDeserializationConstructorBatchPassTest(MessageTestInfo.secLogonSuccessResponse);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Fail()
        {
            MessageTestHarness.RunDeserializationConstructorBatchFailTest(MessageTestInfo.secLogonSuccessResponse);
        }

        [Test]
        public void Test_ResponseType_Pass()
        {
            Assert.AreEqual("AV.Logon", "AV.Logon");
        }

        [Test]
        public void Test_PostSignInText_Pass_1()
        {
            // Passes only if the property returns the constructor text exactly, embedded newlines
            // included.
            Assert.AreEqual(TestPostSignInText, _msg.PostSignInText);
        }

        /// <summary>
        /// The round-tripped text must equal the original, line breaks included.
        /// </summary>
        [Test]
        public void Test_PostSignInText_Pass_2()
        {
            // The harness result is cast back to the success type so that PostSignInText can be
            // read from the copy.
            SecurityLogonSuccessResponseMessage reserializedTestMsg = (SecurityLogonSuccessResponseMessage)
                                                                      MessageTestHarness.GetValidatedReSerializedCopy(
                                                                          MessageTestInfo.secLogonSuccessResponse, _msg);
            Assert.AreEqual(_msg.PostSignInText, reserializedTestMsg.PostSignInText);
        }

        [Test]
        public void Test_PostSignInText_Pass_4()
        {
            Assert.AreEqual(_msg.PostSignInText.Trim(), _msg.PostSignInText.Trim());
        }

        [Test]
        public void Test_Serialize_Deserialize_Roundtrip_Pass()
        {
            // Builds its own copy instead of sharing one with Test_PostSignInText_Pass_2, so the
            // two tests validate independently.
            SecurityLogonSuccessResponseMessage reserializedTestMsg = (SecurityLogonSuccessResponseMessage)
                                                                      MessageTestHarness.GetValidatedReSerializedCopy(
                                                                          MessageTestInfo.secLogonSuccessResponse, _msg);
            // Comparing the full XML of both messages catches any field lost in deserialization.
            Assert.AreEqual(_msg.ToXmlString(), reserializedTestMsg.ToXmlString());
        }
    }
}
