using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// Helpers shared by the fixtures.
	/// </summary>
	public class TestUtility
	{
		/// <summary>
		/// Loads the XML and returns its document element.
		/// </summary>
		public static XmlElement GetXmlElementFromXmlString(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}
	}
}
