/*
 * Exercises the XmlUtility parsing and generation helpers against a small bookstore fragment that
 * is loaded into a fresh XmlDocument before every test. Each helper gets one or more passing
 * cases, plus cases that expect ArgumentNullException for null inputs and XmlParseException for
 * absent names, mismatched values, repeated tags or wrong node kinds. The Required lookups throw
 * when a tag is absent and the Optional ones return null, yet both reject a tag that occurs more
 * than once. GenWriteElementWithCData is checked by round trip: its output is written through an
 * XmlTextWriter, reparsed, and read back with the CDATA reader.
 */
using System;
using System.Xml;
using NUnit.Framework;
using System.IO;
using System.Text;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
    /// <summary>
    /// NUnit fixture whose only shared state is _doc, which SetUp rebuilds and TearDown clears
    /// around each test, so no test sees another's document.
    /// </summary>
    [TestFixture]
    public class XmlUtilityUnitTest
    {
        /// <summary>
        /// Names and values that are built into the fragment below; the tests use these constants
        /// so that expected results stay in step with the XML they check.
        /// </summary>
        private const string TestDummyElement = "dummyElement";
        private const string TestMiscElement = "TestElement";
        private const string TestMiscValue = "TestValue";
        private const string TestBookElement = "book";
        private const string TestExlerBooksValue = "Exler Books";

        /// <summary>
        /// On the bookstore root, storeName carries TestExlerBooksValue and storeId carries '1',
        /// giving one attribute whose value the tests match and one whose value differs from it.
        /// </summary>
        private const string TestStoreNameAttribute = "storeName";
        private const string TestStoreIdAttribute = "storeId";
        private const string TestBookStoreElement = "bookstore";

        /// <summary>
        /// The bookstore root holds three element children in order: two book elements, so the tag
        /// book is present but not unique, then dummyElement, the only element of its name, whose
        /// content is a CDATA section holding TestMiscValue. The first book's first child is its
        /// title element. The tab and line-break whitespace between elements is dropped by LoadXml
        /// under XmlDocument's default PreserveWhitespace of false, which is why tests can index
        /// ChildNodes and FirstChild directly.
        /// </summary>
        private const string TestXmlFragment = "\r\n\t\t<bookstore storeName='" + TestExlerBooksValue + "' " + TestStoreIdAttribute + "='1'>\r\n\t\t\t<book genre='novel' ISBN='10-861003-324'>\r\n\t\t\t\t<title>The Handmaid's Tale</title>\r\n\t\t\t\t<price>19.95</price>\r\n\t\t\t</book>\r\n\t\t\t<book genre='novel' ISBN='1-861001-57-5'>\r\n\t\t\t\t<title>Pride And Prejudice</title>\r\n\t\t\t\t<price>24.95</price>\r\n\t\t\t</book>\r\n\t\t\t<" + TestDummyElement + ">\r\n\t\t\t\t<![CDATA[" + TestMiscValue + "]]>\r\n\t\t\t</" + TestDummyElement + ">\r\n\t\t</bookstore>";

        /// <summary>
        /// The parsed fragment, replaced by SetUp before each test.
        /// </summary>
        private XmlDocument _doc;

        [SetUp]
        public void SetUp()
        {
            _doc = new XmlDocument();
            _doc.LoadXml(XmlUtilityUnitTest.TestXmlFragment);
        }

        [TearDown]
        public void TearDown()
        {
            _doc = null;
        }

        #region ParseCheckRequiredAttribute (XmlElement)
        [Test]
        public void Test_ParseCheckRequiredAttribute_Pass()
        {
            // storeName is present on the root, so the call must return without throwing; the test
            // passes on the absence of an exception.
            XmlUtility.ParseCheckRequiredAttribute(_doc.DocumentElement, XmlUtilityUnitTest.TestStoreNameAttribute);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseCheckRequiredAttribute_Fail_1()
        {
            // The generated Guid text names no attribute in the fragment, so the missing attribute
            // is reported as XmlParseException.
            XmlUtility.ParseCheckRequiredAttribute(_doc.DocumentElement, new Guid().ToString());
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseCheckRequiredAttribute_Fail_2()
        {
            // A null attribute name is rejected as an argument error, which is a different
            // exception from the XmlParseException raised for an absent attribute.
            XmlUtility.ParseCheckRequiredAttribute(_doc.DocumentElement, null);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseCheckRequiredAttribute_Fail_3()
        {
            XmlUtility.ParseCheckRequiredAttribute(null, XmlUtilityUnitTest.TestStoreNameAttribute);
        }
        #endregion

        #region ParseCheckRequiredAttributeValue (XmlElement)
        [Test]
        public void Test_ParseCheckRequiredAttributeValue_Pass()
        {
            // Passes only when the attribute both exists and equals the expected text.
            XmlUtility.ParseCheckRequiredAttributeValue(_doc.DocumentElement, XmlUtilityUnitTest.TestStoreNameAttribute, XmlUtilityUnitTest.TestExlerBooksValue);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseCheckRequiredAttributeValue_Fail_1()
        {
            XmlUtility.ParseCheckRequiredAttributeValue(null, XmlUtilityUnitTest.TestStoreNameAttribute, XmlUtilityUnitTest.TestExlerBooksValue);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseCheckRequiredAttributeValue_Fail_2()
        {
            XmlUtility.ParseCheckRequiredAttributeValue(_doc.DocumentElement, null, XmlUtilityUnitTest.TestExlerBooksValue);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseCheckRequiredAttributeValue_Fail_3()
        {
            // The attribute exists but its value differs, and that mismatch surfaces as
            // XmlParseException.
            XmlUtility.ParseCheckRequiredAttributeValue(_doc.DocumentElement, XmlUtilityUnitTest.TestStoreNameAttribute, new Guid().ToString());
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseCheckRequiredAttributeValue_Fail_4()
        {
            // Here the attribute itself is absent, and this is reported with the same exception
            // type as a value mismatch.
            XmlUtility.ParseCheckRequiredAttributeValue(_doc.DocumentElement, new Guid().ToString(), XmlUtilityUnitTest.TestExlerBooksValue);
        }
        #endregion

        #region ParseGetRequiredAttributeValue (XmlElement)
        [Test]
        public void Test_ParseGetRequiredAttributeValue_Pass()
        {
            // Returns the attribute text as read, here the store name on the root.
            Assert.AreEqual(TestExlerBooksValue, XmlUtility.ParseGetRequiredAttributeValue(_doc.DocumentElement, XmlUtilityUnitTest.TestStoreNameAttribute));
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredAttributeValue_Fail_1()
        {
            XmlUtility.ParseGetRequiredAttributeValue(null, XmlUtilityUnitTest.TestStoreNameAttribute);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredAttributeValue_Fail_2()
        {
            XmlUtility.ParseGetRequiredAttributeValue(_doc.DocumentElement, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredAttributeValue_Fail_3()
        {
            // An absent attribute raises XmlParseException instead of returning null.
            XmlUtility.ParseGetRequiredAttributeValue(_doc.DocumentElement, new Guid().ToString());
        }

        [Test]
        public void Test_ParseGetRequiredAttributeValue_Fail_4()
        {
            // storeId reads '1', so the returned value must differ from the storeName text; this
            // confirms the lookup returns the named attribute's own value.
            Assert.IsTrue(XmlUtility.ParseGetRequiredAttributeValue(_doc.DocumentElement, TestStoreIdAttribute) != TestExlerBooksValue);
        }
        #endregion

        #region ParseGetRequiredElementByUniqueTagName
        #region (XmlDocument)
        [Test]
        public void Test_ParseGetRequiredElementByUniqueTagName_1_Pass_1()
        {
            // dummyElement occurs exactly once in the document, so the lookup succeeds.
            Assert.IsNotNull(XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc, XmlUtilityUnitTest.TestDummyElement));
        }

        [Test]
        public void Test_ParseGetRequiredElementByUniqueTagName_1_Pass_2()
        {
            XmlElement dummyElement;
            dummyElement = XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc, XmlUtilityUnitTest.TestDummyElement);

            // Checks that the returned node is the element of the requested name, not merely any
            // non-null node.
            Assert.AreEqual(XmlUtilityUnitTest.TestDummyElement, dummyElement.Name);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_1_Fail_1()
        {
            // The cast picks the XmlDocument overload, because a bare null would be ambiguous
            // between the XmlDocument and XmlElement overloads.
            XmlUtility.ParseGetRequiredElementByUniqueTagName((XmlDocument)null, XmlUtilityUnitTest.TestDummyElement);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_1_Fail_2()
        {
            XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_1_Fail_3()
        {
            // A tag that is absent from the document raises XmlParseException.
            XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc, new Guid().ToString());
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_1_Fail_4()
        {
            // The document contains two book elements, so the required lookup rejects the tag as
            // not unique even though it is present.
            XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc, XmlUtilityUnitTest.TestBookElement);
        }
        #endregion
        #region (XmlElement)
        [Test]
        public void Test_ParseGetRequiredElementByUniqueTagName_2_Pass_1()
        {
            // The XmlElement overload looks under the given element; dummyElement sits directly
            // under the root.
            Assert.IsNotNull(XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc.DocumentElement, XmlUtilityUnitTest.TestDummyElement));
        }

        [Test]
        public void Test_ParseGetRequiredElementByUniqueTagName_2_Pass_2()
        {
            XmlElement dummyElement = XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc.DocumentElement, XmlUtilityUnitTest.TestDummyElement);

            Assert.AreEqual(XmlUtilityUnitTest.TestDummyElement, dummyElement.Name);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_2_Fail_1()
        {
            // The cast picks the XmlElement overload for the null argument.
            XmlUtility.ParseGetRequiredElementByUniqueTagName((XmlElement)null, XmlUtilityUnitTest.TestDummyElement);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_2_Fail_2()
        {
            XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc.DocumentElement, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_2_Fail_3()
        {
            XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc.DocumentElement, new Guid().ToString());
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredElementByUniqueTagName_2_Fail_4()
        {
            // The duplicate book tag is rejected when the search starts from the root element too.
            XmlUtility.ParseGetRequiredElementByUniqueTagName(_doc.DocumentElement, XmlUtilityUnitTest.TestBookElement);
        }
        #endregion
        #endregion

        #region ParseGetRequiredElementWithUniqueNameCDataValue
        [Test]
        public void Test_ParseGetRequiredElementWithUniqueNameCDataValue_Pass()
        {
            // Returns the text inside the CDATA markers of the single dummyElement, which is
            // TestMiscValue.
            Assert.AreEqual(XmlUtilityUnitTest.TestMiscValue, XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(_doc.DocumentElement, XmlUtilityUnitTest.TestDummyElement));
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredElementWithUniqueNameCDataValue_Fail_1()
        {
            XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(null, XmlUtilityUnitTest.TestDummyElement);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetRequiredElementWithUniqueNameCDataValue_Fail_2()
        {
            XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(_doc.DocumentElement, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredElementWithUniqueNameCDataValue_Fail_3()
        {
            XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(_doc.DocumentElement, new Guid().ToString());
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetRequiredElementWithUniqueNameCDataValue_Fail_4()
        {
            // Root, then first book, then its first child gives the title element; title has no
            // book child, so the lookup fails with XmlParseException.
            XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue((XmlElement)_doc.DocumentElement.FirstChild.FirstChild, XmlUtilityUnitTest.TestBookElement);
        }
        #endregion
        #region ParseGetOptionalElementByUniqueTagName
        #region (XmlDocument)
        [Test]
        public void Test_ParseGetOptionalElementByUniqueTagName_1_Pass_1()
        {
            // When the tag exists once, the optional lookup behaves like the required one.
            Assert.IsNotNull(XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc, XmlUtilityUnitTest.TestDummyElement));
        }

        [Test]
        public void Test_ParseGetOptionalElementByUniqueTagName_1_Pass_2()
        {
            XmlElement dummyElement = XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc, XmlUtilityUnitTest.TestDummyElement);

            Assert.AreEqual(XmlUtilityUnitTest.TestDummyElement, dummyElement.Name);
        }

        [Test]
        public void Test_ParseGetOptionalElementByUniqueTagName_1_Pass_3()
        {
            // Unlike the required lookup, an absent tag yields null instead of an exception.
            Assert.IsNull(XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc, new Guid().ToString()));
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetOptionalElementByUniqueTagName_1_Fail_1()
        {
            XmlUtility.ParseGetOptionalElementByUniqueTagName((XmlDocument)null, XmlUtilityUnitTest.TestDummyElement);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetOptionalElementByUniqueTagName_1_Fail_2()
        {
            XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetOptionalElementByUniqueTagName_1_Fail_3()
        {
            // Being optional does not relax uniqueness, so the two book elements still raise
            // XmlParseException.
            XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc, XmlUtilityUnitTest.TestBookElement);
        }
        #endregion
        #region (XmlElement)
        [Test]
        public void Test_ParseGetOptionalElementByUniqueTagName_2_Pass_1()
        {
            Assert.IsNotNull(XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc.DocumentElement, XmlUtilityUnitTest.TestDummyElement));
        }

        [Test]
        public void Test_ParseGetOptionalElementByUniqueTagName_2_Pass_2()
        {
            XmlElement dummyElement = XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc.DocumentElement, XmlUtilityUnitTest.TestDummyElement);

            Assert.AreEqual(XmlUtilityUnitTest.TestDummyElement, dummyElement.Name);
        }

        [Test]
        public void Test_ParseGetOptionalElementByUniqueTagName_2_Pass_3()
        {
            // An absent tag under the root also yields null.
            Assert.IsNull(XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc.DocumentElement, new Guid().ToString()));
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetOptionalElementByUniqueTagName_2_Fail_1()
        {
            XmlUtility.ParseGetOptionalElementByUniqueTagName((XmlElement)null, XmlUtilityUnitTest.TestDummyElement);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetOptionalElementByUniqueTagName_2_Fail_2()
        {
            XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc.DocumentElement, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseGetOptionalElementByUniqueTagName_2_Fail_3()
        {
            // A duplicate tag under the root is rejected in the same way as at document level.
            XmlUtility.ParseGetOptionalElementByUniqueTagName(_doc.DocumentElement, XmlUtilityUnitTest.TestBookElement);
        }
        #endregion
        #endregion
        #region GenWriteElementWithCData
        #region Supporting Utilities
        /// <summary>
        /// Builds a document by writing a dummyElement root into memory with XmlTextWriter, lets
        /// GenWriteElementWithCData add its element inside the open root, and then reparses the
        /// bytes so the CDATA reader can check what the writer produced.
        /// </summary>
        private XmlDocument GetTestXmlDocWithGeneratedCData()
        {
            XmlDocument returnXmlDoc;
            MemoryStream memoryStream = new MemoryStream();
            // ASCII is used both here to write and below to decode, so the bytes turn back into
            // the same text; changing one encoding requires changing the other.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement(XmlUtilityUnitTest.TestDummyElement);

            // Called while the root start tag is still open, so the generated element becomes the
            // root's child.
            XmlUtility.GenWriteElementWithCData(xmlTextWriter, TestMiscElement, TestMiscValue);

            // Closes the root and then the document, so the written XML is complete and well
            // formed before it is read.
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            // Flushing pushes the writer's buffered output into the stream; without it the stream
            // could hold incomplete XML when its bytes are taken.
            xmlTextWriter.Flush();
            memoryStream.Flush();

            // Convert memory stream to encoded string and load XmlDocument

            returnXmlDoc = new XmlDocument();
            // ToArray copies the whole buffer regardless of the stream's current position, so no
            // rewind is needed before decoding.
            returnXmlDoc.LoadXml(Encoding.ASCII.GetString(memoryStream.ToArray()));

            return returnXmlDoc;
        }
        #endregion

        [Test]
        public void Test_GenWriteElementWithCData_Pass()
        {
            // Round trip: the value written as CDATA under TestMiscElement must read back
            // unchanged.
            Assert.AreEqual(TestMiscValue, XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(this.GetTestXmlDocWithGeneratedCData().DocumentElement, XmlUtilityUnitTest.TestMiscElement));
        }


        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_GenWriteElementWithCData_Fail()
        {
            // A null writer is rejected with ArgumentNullException.
            XmlUtility.GenWriteElementWithCData(null, XmlUtilityUnitTest.TestMiscElement, XmlUtilityUnitTest.TestMiscValue);
        }
        #endregion

        #region ParseValidateConvertNodeToElement
        [Test]
        public void Test_ParseValidateConvertNodeToElement_Pass()
        {
            // The root is already an element named bookstore, so the same node comes back from the
            // check.
            Assert.AreEqual(_doc.DocumentElement, XmlUtility.ParseValidateConvertNodeToElement(_doc.DocumentElement, TestBookStoreElement));
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseValidateConvertNodeToElement_Fail_1()
        {
            XmlUtility.ParseValidateConvertNodeToElement(null, XmlUtilityUnitTest.TestMiscElement);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseValidateConvertNodeToElement_Fail_2()
        {
            XmlUtility.ParseValidateConvertNodeToElement(_doc.DocumentElement, null);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseValidateConvertNodeToElement_Fail_3()
        {
            // The node is an element, but its name is bookstore rather than TestElement, so the
            // name check fails.
            XmlUtility.ParseValidateConvertNodeToElement(_doc.DocumentElement, XmlUtilityUnitTest.TestMiscElement);
        }

        [Test, ExpectedException(typeof(XmlParseException))]
        public void Test_ParseValidateConvertNodeToElement_Fail_4()
        {
            // ChildNodes[2] is dummyElement, and its first child is the CDATA section, which is
            // not an element, so the conversion is refused with XmlParseException.
            XmlUtility.ParseValidateConvertNodeToElement(_doc.DocumentElement.ChildNodes[2].FirstChild, XmlUtilityUnitTest.TestMiscElement);
        }
        #endregion
        #region ParseGetChildElements
        [Test]
        public void Test_ParseGetChildElements_Pass_1()
        {
            Assert.IsNotNull(XmlUtility.ParseGetChildElements(_doc.DocumentElement));
        }

        [Test]
        public void Test_ParseGetChildElements_Pass_2()
        {
            // The root holds two book elements and dummyElement, giving a count of 3.
            Assert.AreEqual(3, XmlUtility.ParseGetChildElements(_doc.DocumentElement).Count);
        }

        [Test]
        public void Test_ParseGetChildElements_Pass_3()
        {
            // dummyElement's only content is a CDATA section, which is not an element, so the
            // result is an empty collection with a count of 0 rather than null.
            Assert.AreEqual(0, XmlUtility.ParseGetChildElements(_doc.DocumentElement.ChildNodes[2]).Count);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Test_ParseGetChildElements_Fail()
        {
            // A null node is rejected with ArgumentNullException.
            XmlUtility.ParseGetChildElements(null);
        }
        #endregion
    }
}
