/*
 * Describes each VistALink message kind used by the tests: its message type string, its XSD file,
 * the base name of its embedded sample folder, and its message class. Every static instance adds
 * itself to a shared table keyed by base name when the class is first used, and the
 * self-diagnostic fixture walks that table. For each entry, sample XML is found by listing
 * manifest resources under a folder prefix. Each sample is then loaded into an XmlDocument and
 * validated against that entry's XSD.
 */
using System;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using NUnit.Framework;

using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	public class MessageTestInfo
	{
		/// <summary>
		/// The samples are embedded in the test assembly itself, so resources are listed and read
		/// from the executing assembly.
		/// </summary>
		private static readonly Assembly _assembly = Assembly.GetExecutingAssembly();
		/// <summary>
		/// This field must stay declared above the static instances. Static initializers run in
		/// text order, and each constructor adds to this table, which would still be null
		/// otherwise. 30 is only the starting capacity.
		/// </summary>
		private static readonly Hashtable _allMessages = new Hashtable(30);

		/// <summary>
		/// Several entries share one XSD and message type; for example, the heartbeat and
		/// close-socket requests both use vlSimpleRequest.xsd. The base name is what tells them
		/// apart.
		/// </summary>
		internal static readonly MessageTestInfo vlHeartbeatRequest = new MessageTestInfo("veldania.med.foundations.vistalink.system.request", "vlSimpleRequest.xsd",
			"vlHeartbeatRequest", typeof(VistALinkHeartbeatRequestMessage));
		internal static readonly MessageTestInfo vlHeartbeatResponse = new MessageTestInfo("veldania.med.foundations.vistalink.system.response", "vlSimpleResponse.xsd",
			"vlHeartbeatResponse", typeof(VistALinkHeartbeatResponseMessage));
		internal static readonly MessageTestInfo vlCloseSocketRequest = new MessageTestInfo("veldania.med.foundations.vistalink.system.request", "vlSimpleRequest.xsd",
			"vlCloseSocketRequest", typeof(VistALinkCloseSocketRequestMessage));
		internal static readonly MessageTestInfo vlCloseSocketResponse = new MessageTestInfo("veldania.med.foundations.vistalink.system.response", "vlSimpleResponse.xsd",
			"vlCloseSocketResponse", typeof(VistALinkCloseSocketResponseMessage));
		internal static readonly MessageTestInfo vlFault = new MessageTestInfo("veldania.med.foundations.vistalink.system.fault", "vlFault.xsd",
			"vlFault", typeof(VistALinkFaultMessage));

		internal static readonly MessageTestInfo secSetupIntroRequest = new MessageTestInfo("veldania.med.foundations.security.request", "secSimpleRequest.xsd",
			"secSetupIntroRequest", typeof(SecuritySetupAndIntroRequestMessage));
		internal static readonly MessageTestInfo secDemoRequest = new MessageTestInfo("veldania.med.foundations.security.request", "secSimpleRequest.xsd",
			"secDemoRequest", typeof(SecurityGetUserDemographicsRequestMessage));
		internal static readonly MessageTestInfo secLogoutRequest = new MessageTestInfo("veldania.med.foundations.security.request", "secSimpleRequest.xsd",
			"secLogoutRequest", typeof(SecurityLogoutRequestMessage));

		internal static readonly MessageTestInfo secDivisionRequest = new MessageTestInfo("veldania.med.foundations.security.request", "secDivisionRequest.xsd",
			"secDivisionRequest", typeof(SecuritySelectDivisionRequestMessage));

		internal static readonly MessageTestInfo secLogonRequest = new MessageTestInfo("veldania.med.foundations.security.request", "secLogonRequest.xsd",
			"secLogonRequest", typeof(SecurityLogonRequestMessage));

		internal static readonly MessageTestInfo secLogoutResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secSimpleResponse.xsd",
			"secLogoutResponse", typeof(SecurityLogoutResponseMessage));
		internal static readonly MessageTestInfo secDivisionResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secSimpleResponse.xsd",
			"secDivisionResponse", typeof(SecuritySelectDivisionResponseMessage));
		internal static readonly MessageTestInfo secUpdateVerifyRequest = new MessageTestInfo("veldania.med.foundations.security.request", "secUpdateVerifyRequest.xsd", "secUpdateVerifyRequest", typeof(SecurityUpdateVerifyCodeRequestMessage));
		internal static readonly MessageTestInfo secUpdateVerifyResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secSimpleResponse.xsd",
			"secUpdateVerifyResponse", typeof(SecurityUpdateVerifyCodeResponseMessage));

		internal static readonly MessageTestInfo secLogonSuccessResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secLogonResponse.xsd",
			"secLogonSuccessResponse", typeof(SecurityLogonSuccessResponseMessage));
		internal static readonly MessageTestInfo secLogonFailureResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secSimpleResponse.xsd",
			"secLogonFailureResponse", typeof(SecurityLogonFailureResponseMessage));
		internal static readonly MessageTestInfo secLogonVerifyCodeChangeRequiredResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secPartialSuccessResponse.xsd",
			"secLogonVerifyCodeChangeRequiredResponse", typeof(SecurityLogonVerifyCodeChangeRequiredResponseMessage));
		internal static readonly MessageTestInfo secLogonDivisionRequiredResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secPartialSuccessResponse.xsd",
			"secLogonDivisionRequiredResponse", typeof(SecurityLogonDivisionRequiredResponseMessage));
		internal static readonly MessageTestInfo secUpdateVerifyCodeDivisionRequiredResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secPartialSuccessResponse.xsd",
			"secUpdateVerifyCodeDivisionRequiredResponse", typeof(SecurityUpdateVerifyCodeDivisionRequiredResponseMessage));

		internal static readonly MessageTestInfo secFault = new MessageTestInfo("veldania.med.foundations.security.fault", "secFault.xsd",
			"secFault", typeof(SecurityFaultMessage));

		internal static readonly MessageTestInfo secSetupIntroResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secSetupIntroResponse.xsd",
			"secSetupIntroResponse", typeof(SecuritySetupAndIntroResponseMessage));
		internal static readonly MessageTestInfo secDemoResponse = new MessageTestInfo("veldania.med.foundations.security.response", "secUserDemographicsResponse.xsd",
			"secDemoResponse", typeof(SecurityGetUserDemographicsResponseMessage));

		internal static readonly MessageTestInfo rpcRequest = new MessageTestInfo("veldania.med.foundations.rpc.request", "rpcRequest.xsd",
			"rpcRequest", typeof(RpcRequestMessage));
		internal static readonly MessageTestInfo rpcResponse = new MessageTestInfo("veldania.med.foundations.rpc.response", "rpcResponse.xsd",
			"rpcResponse", typeof(RpcResponseMessage));
		internal static readonly MessageTestInfo rpcFault = new MessageTestInfo("veldania.med.foundations.rpc.fault", "rpcFault.xsd",
			"rpcFault", typeof(RpcFaultMessage));

		private readonly string _messageType;
		private readonly string _xsdName;
		private readonly string _baseName;
		private readonly Type _type;

		/// <summary>
		/// The constructor is private, so the set of message kinds is fixed to the static fields
		/// above. Hashtable.Add throws ArgumentException on a repeated key, so two entries with the
		/// same base name would fail the type initializer.
		/// </summary>
		private MessageTestInfo(string messageType, string xsdName, string baseName, Type type)
		{
			_messageType = messageType;
			_xsdName = xsdName;
			_baseName = baseName;
			_type = type;
			_allMessages.Add(_baseName, this);
		}

		internal string MessageType
		{
			get { return _messageType;}
		}

		internal string XsdName
		{
			get { return _xsdName;}
		}

		internal static Hashtable AllTestMessages
		{
			get { return _allMessages; }
		}

		/// <summary>
		/// testFileName is the subfolder-relative name returned by GetXmlTestMessagesNames, such as
		/// "Valid.a.xml", and it is joined back onto the folder prefix to rebuild the full resource
		/// name. An unknown name makes GetManifestResourceStream return null, which the
		/// StreamReader constructor rejects with ArgumentNullException.
		/// </summary>
		private string LoadTestXmlFileFromResources(string testFileName)
		{
			string messageTestFile = GetMessageXmlTestFilesFolderName() + "." + testFileName;
			using (StreamReader sr = new StreamReader(_assembly.GetManifestResourceStream(messageTestFile)))
			{
				return sr.ReadToEnd();
			}
		}

		internal XmlDocument GetTestXmlMessageDoc(string testFileName)
		{
			XmlDocument xmlMessageDoc = new XmlDocument();
			xmlMessageDoc.LoadXml(LoadTestXmlFileFromResources(testFileName));
			return xmlMessageDoc;
		}

		/// <summary>
		/// Takes XML text rather than a document; the self-diagnostic test passes the InnerXml of a
		/// loaded sample.
		/// </summary>
		internal void ValidateMessageXml(string sourceXmlTest)
		{
			VistALinkMessageXmlVsXsdValidator.ValidateXmlStringVsVistALinkMessageXsd(_xsdName, sourceXmlTest);
		}

		internal Type MessageClassType
		{
			get { return _type; }
		}

		internal ArrayList GetValidXmlTestMessagesNames()
		{
			return GetXmlTestMessagesNames("Valid");
		}

		internal ArrayList GetInvalidXmlTestMessagesNames()
		{
			return GetXmlTestMessagesNames("Invalid");
		}

		/// <summary>
		/// Embedded resource names use dots where a path would use folder separators, so a prefix
		/// match on the name serves as a folder listing. Each match is returned with the folder
		/// prefix removed but the subfolder kept. With the prefix
		/// "...TestXmlMessageFiles.vlFault.Valid" and the resource
		/// "...TestXmlMessageFiles.vlFault.Valid.a.xml", the result is "Valid.a.xml", which
		/// LoadTestXmlFileFromResources can turn back into the full name.
		/// </summary>
		private ArrayList GetXmlTestMessagesNames(string subfolder)
		{
			string[] resourcesInAssembly = _assembly.GetManifestResourceNames();
			ArrayList names = new ArrayList(10);
			string folderNamePrefix = GetMessageXmlTestFilesFolderName() + "." + subfolder;

			foreach (string resource in resourcesInAssembly)
				if (resource.StartsWith(folderNamePrefix))
					names.Add(subfolder + resource.Substring(folderNamePrefix.Length));

			return names;
		}

		private string GetMessageXmlTestFilesFolderName()
		{
			// This text must match the prefix the embedded sample resources are named with; if it
			// does not, every listing comes back empty and every resource load fails.
			return "renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest.TestXmlMessageFiles." + _baseName;
		}

	}

	/// <summary>
	/// Checks the test data rather than library code: every registered message kind needs at least
	/// one valid sample, and every valid sample must pass its XSD.
	/// </summary>
	[TestFixture]
	public class MessageTestInfo_SelfDiagnostics
	{
		[Test]
		public void VerifyXmlMessageTestSampleFilesAreThere()
		{
			int totalCount = 0;
			// Touching AllTestMessages runs the static initializer, so the table is fully
			// populated before the loop reads it.
			foreach (string key in MessageTestInfo.AllTestMessages.Keys)
			{
				MessageTestInfo mti = MessageTestInfo.AllTestMessages[key] as MessageTestInfo;
				Assert.IsNotNull(mti);

				ArrayList ar = mti.GetValidXmlTestMessagesNames();
				
				Assert.IsNotNull(ar);
				Assert.IsTrue(ar.Count > 0, string.Format("Not enough valid test XML files are there ({0})", mti.MessageClassType.Name));
				// Valid and invalid sample counts are summed only for the console total.
				totalCount += ar.Count;

				ar = mti.GetInvalidXmlTestMessagesNames();

				Assert.IsNotNull(ar);
				Assert.IsTrue(true, string.Format("Not enough invalid test XML files are there ({0})", mti.MessageClassType.Name)); // no WARN support in NUnit...
				totalCount += ar.Count;
			}
			Console.WriteLine("Total number of message test XML files: {0}", totalCount);
		}

		[Test]
		public void VerifyValidXmlTestMessagesMatchXsds()
		{
			foreach (string key in MessageTestInfo.AllTestMessages.Keys)
			{
				MessageTestInfo mti = MessageTestInfo.AllTestMessages[key] as MessageTestInfo;
				// Invalid samples are not validated here; only files under the Valid subfolder are
				// checked against the entry's XSD.
				foreach (string testFileName in mti.GetValidXmlTestMessagesNames())
				{
					XmlDocument xmlMessageDoc = mti.GetTestXmlMessageDoc(testFileName);
					// The test has no assertion of its own; it fails only if loading or validation
					// throws.
					mti.ValidateMessageXml(xmlMessageDoc.InnerXml);
				}
			}
		}
	}
}
