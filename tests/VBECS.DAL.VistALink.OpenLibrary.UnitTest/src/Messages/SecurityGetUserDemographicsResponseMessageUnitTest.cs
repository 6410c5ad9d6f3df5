/*
 * NUnit tests for SecurityGetUserDemographicsResponseMessage. Each test gets a message built from
 * three shared sample info objects, plus a copy made by passing that message and the
 * secDemoResponse entry through MessageTestHarness.GetValidatedReSerializedCopy. The constructor
 * tests pass null in each argument position in turn and expect ArgumentNullException. The property
 * tests compare the original's UserInfo, UserNameInfo and UserDivisionInfo with the exact sample
 * objects, but check the copy's properties only for being non-null. The type, schema-name and
 * deserialization batch checks are left to the harness, keyed by the same test entry.
 */
using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest.Messages
{
    [TestFixture]
    public class SecurityGetUserDemographicsResponseMessageUnitTest
    {
        /// <summary>
        /// Built once in the static constructor and shared by every test; the Pass_1 tests compare
        /// the message's properties against these same instances.
        /// </summary>
        private static readonly DivisionInfo TestDivisionInfo;
        private static readonly RemoteUserInfo TestRemoteUserInfo;
        private static readonly RemoteUserNameInfo TestRemoteUserNameInfo;

        /// <summary>
        /// Rebuilt in SetUp before each test and cleared in TearDown, so no test sees a message
        /// left over from another.
        /// </summary>
        private SecurityGetUserDemographicsResponseMessage _testMsg;
        private SecurityGetUserDemographicsResponseMessage _reserializedTestMsg;

        /// <summary>
        /// Runs once, before the class is first used, so the readonly sample fields are set before
        /// any SetUp reads them.
        /// </summary>
        static SecurityGetUserDemographicsResponseMessageUnitTest()
        {
            TestDivisionInfo = new DivisionInfo("500", "MEDICAL", "34324");
            TestRemoteUserInfo = new RemoteUserInfo("DUZ", "Developer", "Section", "Language", new Timeout(10000));
            TestRemoteUserNameInfo = new RemoteUserNameInfo("Mr", "John", "Q", "Taxpayer", "Jr.",
                                                            "New Person 01 Name", "PhD",
                                                            "Standard Concatenated Name");
        }

        [SetUp]
        public void SetUp()
        {
            // A fresh message for every test; the reserialized copy is made straight after, so
            // every test runs a serialization round trip even when it only checks the original.
            _testMsg = new SecurityGetUserDemographicsResponseMessage(TestRemoteUserNameInfo, TestRemoteUserInfo,
                                                                      TestDivisionInfo);
            // The harness result is cast to this message type; if the harness returned any other
            // type, SetUp would throw InvalidCastException and every test in the fixture would
            // fail.
            _reserializedTestMsg =
                (SecurityGetUserDemographicsResponseMessage)
                MessageTestHarness.GetValidatedReSerializedCopy(MessageTestInfo.secDemoResponse, _testMsg);
        }

        [TearDown]
        public void TearDown()
        {
            _testMsg = null;
            _reserializedTestMsg = null;
        }

        [Test]
        public void Test_Constructor_1_Pass()
        {
            Assert.IsNotNull(_testMsg);
        }

        /// <summary>
        /// ExpectedException makes this test pass only if the constructor throws
        /// ArgumentNullException; the assignment never completes.
        /// </summary>
        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_1_Fail_1()
        {
            _testMsg = new SecurityGetUserDemographicsResponseMessage(null, TestRemoteUserInfo, TestDivisionInfo);
        }

        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_1_Fail_2()
        {
            _testMsg = new SecurityGetUserDemographicsResponseMessage(TestRemoteUserNameInfo, null, TestDivisionInfo);
        }

        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_1_Fail_3()
        {
            _testMsg = new SecurityGetUserDemographicsResponseMessage(TestRemoteUserNameInfo, TestRemoteUserInfo, null);
        }

        [Test]
        public void Test_UserInfo_Pass_1()
        {
            Assert.AreEqual(TestRemoteUserInfo, _testMsg.UserInfo);
        }

        [Test]
        public void Test_UserInfo_Pass_2()
        {
            // AreEqual is used only on the original message; for the reserialized copy, the only
            // check is that the value is present.
            Assert.IsNotNull(_reserializedTestMsg.UserInfo);
        }

        [Test]
        public void Test_UserNameInfo_Pass_1()
        {
            Assert.AreEqual(TestRemoteUserNameInfo, _testMsg.UserNameInfo);
        }

        [Test]
        public void Test_UserNameInfo_Pass_2()
        {
            Assert.IsNotNull(_reserializedTestMsg.UserNameInfo);
        }

        [Test]
        public void Test_UserDivisionInfo_Pass_1()
        {
            Assert.AreEqual(TestDivisionInfo, _testMsg.UserDivisionInfo);
        }

        [Test]
        public void Test_UserDivisionInfo_Pass_2()
        {
            Assert.IsNotNull(_reserializedTestMsg.UserDivisionInfo);
        }

        [Test]
        public void Test_MessageType_and_XsdFileName_Pass()
        {
            // All three harness checks use the same secDemoResponse entry as SetUp, so that one
            // entry ties this fixture to its message type.
            MessageTestHarness.TestMessageTypeAndXsdFileName(MessageTestInfo.secDemoResponse);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Pass()
        {
            MessageTestHarness.RunDeserializationConstructorBatchPassTest(MessageTestInfo.secDemoResponse);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Fail()
        {
            MessageTestHarness.RunDeserializationConstructorBatchFailTest(MessageTestInfo.secDemoResponse);
        }
    }
}
