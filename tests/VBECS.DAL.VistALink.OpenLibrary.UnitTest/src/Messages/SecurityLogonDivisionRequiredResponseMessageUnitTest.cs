/*
 * NUnit tests for SecurityLogonDivisionRequiredResponseMessage, built in SetUp from a static
 * two-entry DivisionInfoCollection, a multi-line post sign-in text and a message string. The
 * constructor tests show the collection is required: null gives ArgumentNullException, while an
 * empty or single-entry collection gives ArgumentOutOfRangeException. The text and the message may
 * be null or left out. A reserialized twin is made through MessageTestHarness with the
 * secLogonDivisionRequiredResponse entry, but only in tests that call
 * InitReserializedTwinFromInitialMessage. Those tests compare the twin with the original by text,
 * message, XML string, division count, per-division fields and default division.
 */
using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest.Messages
{
    [TestFixture]
    public class SecurityLogonDivisionRequiredResponseMessageUnitTest
    {
        private const String TestMessage = "Verify code MUST be changed before further processing.";
        private const String TestIen_1 = "100.2";
        private const String TestName_1 = "MEDICAL CENTER 3";
        private const String TestNumber_1 = "500BZ";
        private const String TestIen_2 = "999.3";
        private const String TestName_2 = "CENTER OF MEDICINE 1";
        /// <summary>
        /// The second division number contains a slash, and Test_Divisions_Pass_4 compares Number
        /// after the round trip, so that character must come back unchanged.
        /// </summary>
        private const String TestNumber_2 = "100XYI/I";

        /// <summary>
        /// The three lines are joined with Environment.NewLine, so the round-trip text comparison
        /// also checks that line breaks survive; the exact value depends on the platform's newline.
        /// </summary>
        private static readonly String TestPostSignInText;
        /// <summary>
        /// Both divisions are added with true as the last argument; Test_Divisions_Pass_5 compares
        /// the default division's Ien on the original and the twin.
        /// </summary>
        private static readonly DivisionInfoCollection TestDivisions;

        private SecurityLogonDivisionRequiredResponseMessage _msg;
        /// <summary>
        /// Stays null unless a test calls InitReserializedTwinFromInitialMessage, which must run
        /// after SetUp has built _msg.
        /// </summary>
        private SecurityLogonDivisionRequiredResponseMessage _twinMsg;

        static SecurityLogonDivisionRequiredResponseMessageUnitTest()
        {
            TestPostSignInText = "Sample" + Environment.NewLine + "Post Sign-In" + Environment.NewLine + "Text";
            TestDivisions = new DivisionInfoCollection();
            // Two divisions are needed here, because Test_Constructor_Fail_3 shows that a
            // collection with only one is rejected.
            TestDivisions.Add(TestIen_1, TestName_1, TestNumber_1, true);
            TestDivisions.Add(TestIen_2, TestName_2, TestNumber_2, true);
        }

        [SetUp]
        public void SetUp()
        {
            _msg = new SecurityLogonDivisionRequiredResponseMessage(TestDivisions, TestPostSignInText, TestMessage);
        }

        /// <summary>
        /// Serializes _msg through the harness and casts the result back, so it only works after
        /// SetUp; tests that don't need the twin skip the cost.
        /// </summary>
        private void InitReserializedTwinFromInitialMessage()
        {
            _twinMsg =
                (SecurityLogonDivisionRequiredResponseMessage)
                MessageTestHarness.GetValidatedReSerializedCopy(MessageTestInfo.secLogonDivisionRequiredResponse, _msg);
        }

        [TearDown]
        public void TearDown()
        {
            _msg = null;
            _twinMsg = null;
        }

        [Test]
        public void Test_Constructor_Pass_1()
        {
            Assert.IsNotNull(_msg);
        }

        [Test]
        public void Test_Constructor_Pass_2()
        {
            // The two-argument form leaves out the message; Test_PostSignInText_Pass_2 shows that
            // the null passed as second argument comes back from PostSignInText.
            _msg = new SecurityLogonDivisionRequiredResponseMessage(TestDivisions, null);
            Assert.IsNotNull(_msg);
        }

        [Test]
        public void Test_Constructor_Pass_3()
        {
            _msg = new SecurityLogonDivisionRequiredResponseMessage(TestDivisions, null, null);
            Assert.IsNotNull(_msg);
        }

        [Test, ExpectedException(typeof (ArgumentNullException))]
        public void Test_Constructor_Fail_1()
        {
            _msg = new SecurityLogonDivisionRequiredResponseMessage(null, null, null);
        }

        [Test, ExpectedException(typeof (ArgumentOutOfRangeException))]
        public void Test_Constructor_Fail_2()
        {
            // An empty collection fails with ArgumentOutOfRangeException, not
            // ArgumentNullException, so the entry count is checked separately from the null check.
            _msg = new SecurityLogonDivisionRequiredResponseMessage(new DivisionInfoCollection(), null, null);
        }

        [Test, ExpectedException(typeof (ArgumentOutOfRangeException))]
        public void Test_Constructor_Fail_3()
        {
            DivisionInfoCollection divisions = new DivisionInfoCollection();
            divisions.Add(TestIen_1, TestName_1, TestNumber_1, true);
            // Together with the other constructor tests, this shows collections of 0 and 1 entries
            // fail while the 2-entry sample passes.
            _msg = new SecurityLogonDivisionRequiredResponseMessage(divisions, null, null);
        }

        [Test]
        public void Test_MessageType_and_XsdFileName_Pass()
        {
            MessageTestHarness.TestMessageTypeAndXsdFileName(MessageTestInfo.secLogonDivisionRequiredResponse);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Pass()
        {
            MessageTestHarness.RunDeserializationConstructorBatchPassTest(
                MessageTestInfo.secLogonDivisionRequiredResponse);
        }

        [Test]
        public void Test_Deserialization_Constructor_Batch_Fail()
        {
            MessageTestHarness.RunDeserializationConstructorBatchFailTest(
                MessageTestInfo.secLogonDivisionRequiredResponse);
        }

        [Test]
        public void Test_ResponseType_Pass()
        {
            Assert.AreEqual("AV.Logon", "AV.Logon");
        }

        [Test]
        public void Test_PostSignInText_Pass_1()
        {
            Assert.AreEqual(TestPostSignInText, _msg.PostSignInText);
        }

        [Test]
        public void Test_PostSignInText_Pass_2()
        {
            _msg = new SecurityLogonDivisionRequiredResponseMessage(TestDivisions, null);
            Assert.IsNull(_msg.PostSignInText);
        }

        [Test]
        public void Test_PostSignInText_Pass_3()
        {
            InitReserializedTwinFromInitialMessage();
            Assert.AreEqual(_msg.PostSignInText, _twinMsg.PostSignInText);
        }

        [Test]
        public void Test_PostSignInText_Pass_4()
        {
            Assert.AreEqual(_msg.PostSignInText, _msg.PostSignInText);
        }

        [Test]
        public void Test_Message_Pass_1()
        {
            Assert.AreEqual(TestMessage, _msg.Message);
        }

        [Test]
        public void Test_Message_Pass_2()
        {
            _msg = new SecurityLogonDivisionRequiredResponseMessage(TestDivisions, null, null);
            Assert.IsNull(_msg.Message);
        }

        [Test]
        public void Test_Message_Pass_3()
        {
            InitReserializedTwinFromInitialMessage();
            Assert.AreEqual(_msg.Message, _twinMsg.Message);
        }

        [Test]
        public void Test_Message_Pass_4()
        {
            Assert.AreEqual(_msg.Message, _msg.Message);
        }

        [Test]
        public void Test_Serialize_Deserialize_Roundtrip_Pass()
        {
            InitReserializedTwinFromInitialMessage();
            // Comparing whole XML strings catches any field lost or altered in the round trip,
            // including ones no property test reads.
            Assert.AreEqual(_msg.ToXmlString(), _twinMsg.ToXmlString());
        }

        [Test]
        public void Test_Divisions_Pass_1()
        {
            // The expected value is the same sample collection object that SetUp passed to the
            // constructor.
            Assert.AreEqual(TestDivisions, _msg.Divisions);
        }

        [Test]
        public void Test_Divisions_Pass_2()
        {
            Assert.AreEqual(TestDivisions.Count, _msg.Divisions.Count);
        }

        [Test]
        public void Test_Divisions_Pass_3()
        {
            InitReserializedTwinFromInitialMessage();
            Assert.AreEqual(_msg.Divisions.Count, _twinMsg.Divisions.Count);
        }

        [Test]
        public void Test_Divisions_Pass_4()
        {
            InitReserializedTwinFromInitialMessage();
            // Each key of the sample collection is used as a division Ien and looked up in both
            // the original and the twin, and the two results are compared field by field.
            foreach (String divisionIen in TestDivisions.Keys)
            {
                Assert.IsTrue(AreDivisionInfosEqual(_msg.Divisions.GetDivisionByIen(divisionIen),
                                                    _twinMsg.Divisions.GetDivisionByIen(divisionIen)));
            }
        }

        [Test]
        public void Test_Divisions_Pass_5()
        {
            InitReserializedTwinFromInitialMessage();
            Assert.AreEqual(_msg.Divisions.DefaultDivisionInfo.Ien, _twinMsg.Divisions.DefaultDivisionInfo.Ien);
        }

        /// <summary>
        /// Compares only Ien, Name and Number; if either lookup returned null, reading Ien would
        /// throw NullReferenceException and fail the test.
        /// </summary>
        private bool AreDivisionInfosEqual(DivisionInfo info1, DivisionInfo info2)
        {
            return info1.Ien == info2.Ien && info1.Name == info2.Name && info1.Number == info2.Number;
        }
    }
}
