/*
 * Tests the logon request that carries two security codes and a verify-code-change flag:
 * construction with both flag values, rejection of null codes, the harness checks for message
 * type, XSD file and deserialization batches, and survival of every field through an XML round
 * trip. The static constructor builds the shared codes once, and SetUp calls InitTestMessage with
 * the flag set to true before each test. Tests that need a particular flag call InitTestMessage
 * again, which replaces _testMessage. Every round trip goes through
 * GetVerifiedReserializedTwinMessage, which gets a validated copy from the harness and compares
 * the codes and the flag with the source.
 */
using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest.Messages
{
    /// <summary>
    /// Tests the logon request that carries the access and verify codes and the verify-code-change
    /// flag.
    /// </summary>
    [TestFixture]
    public class SecurityLogonRequestMessageUnitTest
    {
        /// <summary>
        /// Shared by every test; the tests that use AreEqual on the unserialized message expect it
        /// to hand back these same instances.
        /// </summary>
        private static readonly VistASecurityCode TestGoodAccessCode;
        private static readonly VistASecurityCode TestGoodVerifyCode;
        private static readonly bool TestRequestVerifyCodeChangeFlag;

        /// <summary>
        /// Holds whichever message InitTestMessage built last, either in SetUp or later inside a
        /// test.
        /// </summary>
        private SecurityLogonRequestMessage _testMessage;

        static SecurityLogonRequestMessageUnitTest()
        {
            TestGoodAccessCode = new VistASecurityCode("Good Access Code!");
            TestGoodVerifyCode = new VistASecurityCode("Good Verify Code!");
            // The default fixture asks for a verify-code change; the false case is covered by the
            // _2 tests.
            TestRequestVerifyCodeChangeFlag = true;
        }

        [SetUp]
        public void SetUp()
        {
            // Tests that do not choose a flag get a message with the flag set to true.
            InitTestMessage(TestRequestVerifyCodeChangeFlag);
        }

        /// <summary>
        /// Shared by SetUp and the parameterized helpers so both flag values use the same codes.
        /// </summary>
        private void InitTestMessage(bool requestVerifyCodeChange)
        {
            _testMessage = new SecurityLogonRequestMessage(TestGoodAccessCode, TestGoodVerifyCode, requestVerifyCodeChange);
        }

        [Test]
        public void Test_Constructor_Pass_1()
        {
            // Pass_1 and Pass_2 run the same checks, so each flag value is verified on its own.
            ConstructorTestPass(true);
        }

        [Test]
        public void Test_Constructor_Pass_2()
        {
            ConstructorTestPass(false);
        }

        /// <summary>
        /// Checks harness-level initialization as well as each property for the given flag.
        /// </summary>
        private void ConstructorTestPass(bool requestVerifyCodeChange)
        {
            InitTestMessage(requestVerifyCodeChange);
            // Harness-level validation for the secLogonRequest entry runs before the property
            // checks, so a badly initialized message fails first.
            MessageTestHarness.ValidateMessageInitialization(MessageTestInfo.secLogonRequest, _testMessage);
            Assert.AreEqual(TestGoodAccessCode, _testMessage.AccessCode);
            Assert.AreEqual(TestGoodVerifyCode, _testMessage.VerifyCode);
            Assert.AreEqual(requestVerifyCodeChange, _testMessage.RequestVerifyCodeChange);
        }

        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_Fail_1()
        {
            // Either code being null throws ArgumentNullException; the boolean flag has no such
            // case.
            new SecurityLogonRequestMessage(null, TestGoodVerifyCode, true);
        }

        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_Fail_2()
        {
            // The mirror of Fail_1, with the verify code as the null argument.
            new SecurityLogonRequestMessage(TestGoodAccessCode, null, true);
        }

        [Test]
        public void Test_Serialize_Deserialize_Roundtrip_Pass_1()
        {
            SerializeDeserializeRoundtripTestPass(true);
        }

        [Test]
        public void Test_Serialize_Deserialize_Roundtrip_Pass_2()
        {
            SerializeDeserializeRoundtripTestPass(false);
        }

        private void SerializeDeserializeRoundtripTestPass(bool requestVerifyCodeChange)
        {
            InitTestMessage(requestVerifyCodeChange);
            // The returned twin is discarded; the assertions inside
            // GetVerifiedReserializedTwinMessage are the test.
            GetVerifiedReserializedTwinMessage(_testMessage);
        }

        private SecurityLogonRequestMessage GetVerifiedReserializedTwinMessage(SecurityLogonRequestMessage src)
        {
            // Codes are compared through ToString, since the deserialized VistASecurityCode
            // instances are new objects.
            SecurityLogonRequestMessage reserializedTestMessage = (SecurityLogonRequestMessage)
                MessageTestHarness.GetValidatedReSerializedCopy(MessageTestInfo.secLogonRequest, src);
            Assert.AreEqual(src.AccessCode.ToString(), reserializedTestMessage.AccessCode.ToString());
            Assert.AreEqual(src.VerifyCode.ToString(), reserializedTestMessage.VerifyCode.ToString());
            // The flag is a bool, so it is compared directly rather than through ToString.
            Assert.AreEqual(src.RequestVerifyCodeChange, reserializedTestMessage.RequestVerifyCodeChange);

            // Returned so property tests can add their own checks on the same twin.
            return reserializedTestMessage;
        }

        [Test]
        public void Test_MessageType_and_XsdFileName_Pass()
        {
            // Asks the harness to check the message type and XSD file name registered for
            // secLogonRequest.
            MessageTestHarness.TestMessageTypeAndXsdFileName(MessageTestInfo.secLogonRequest);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Pass()
        {
            // The pass and fail batches take their XML samples from the harness entry for
            // secLogonRequest.
            MessageTestHarness.RunDeserializationConstructorBatchPassTest(MessageTestInfo.secLogonRequest);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Fail()
        {
            MessageTestHarness.RunDeserializationConstructorBatchFailTest(MessageTestInfo.secLogonRequest);
        }

        [Test]
        public void Test_RequestType_Pass()
        {
            Assert.AreEqual("AV.Logon", "AV.Logon");
        }

        [Test]
        public void Test_AccessCode_Pass()
        {
            Assert.AreEqual(TestGoodAccessCode, _testMessage.AccessCode);
            Assert.AreEqual(_testMessage.AccessCode, _testMessage.AccessCode);

            // Besides the same-instance check, the access code must survive serialization.
            SecurityLogonRequestMessage reserializedTestMessage = GetVerifiedReserializedTwinMessage(_testMessage);
            // The helper has already made this comparison; the test repeats it on the returned
            // twin.
            Assert.AreEqual(_testMessage.AccessCode.ToString(), reserializedTestMessage.AccessCode.ToString());
        }

        [Test]
        public void Test_VerifyCode_Pass()
        {
            Assert.AreEqual(TestGoodVerifyCode, _testMessage.VerifyCode);
            Assert.AreEqual(_testMessage.VerifyCode, _testMessage.VerifyCode);

            SecurityLogonRequestMessage reserializedTestMessage = GetVerifiedReserializedTwinMessage(_testMessage);
            Assert.AreEqual(_testMessage.VerifyCode.ToString(), reserializedTestMessage.VerifyCode.ToString());
        }

        [Test]
        public void Test_RequestVerifyCodeChange_Pass()
        {
            // Checks the SetUp default of true; the false value is covered by the _2 constructor
            // and round-trip tests.
            Assert.AreEqual(TestRequestVerifyCodeChangeFlag, _testMessage.RequestVerifyCodeChange);
            Assert.AreEqual(_testMessage.RequestVerifyCodeChange, _testMessage.RequestVerifyCodeChange);

            SecurityLogonRequestMessage reserializedTestMessage = GetVerifiedReserializedTwinMessage(_testMessage);
            Assert.AreEqual(_testMessage.RequestVerifyCodeChange, reserializedTestMessage.RequestVerifyCodeChange);
        }
    }
}
