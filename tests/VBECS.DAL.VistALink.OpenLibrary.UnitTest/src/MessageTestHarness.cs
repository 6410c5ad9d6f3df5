using System;
using System.Reflection;
using System.Xml;
using NUnit.Framework;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// Checks shared by the message fixtures: a message's XML meets its XSD and comes back as an
	/// equal message of the same class, and the sample files of its kind read (Valid.*) or are
	/// refused (Invalid.*) by the class's deserialization constructor.
	/// </summary>
	public class MessageTestHarness
	{
		private static readonly VistALinkMessageXmlFactory _factory = new VistALinkMessageXmlFactory(new RpcParameterXmlFactory());

		/// <summary>
		/// The message names the kind's type and XSD, and its XML meets that XSD.
		/// </summary>
		public static void ValidateMessageInitialization(MessageTestInfo info, VistALinkMessage message)
		{
			Assert.IsNotNull(message);
			Assert.AreEqual(info.MessageClassType, message.GetType());
			Assert.AreEqual(info.MessageType, message.MessageType);
			Assert.AreEqual(info.XsdName, message.XsdName);
			info.ValidateMessageXml(message.ToXmlString());
		}

		/// <summary>
		/// Serializes the message, reads it back through the message factory and returns the copy
		/// after checking both.
		/// </summary>
		public static VistALinkMessage GetValidatedReSerializedCopy(MessageTestInfo info, VistALinkMessage message)
		{
			ValidateMessageInitialization(info, message);
			VistALinkMessage copy = _factory.ParseXmlCreateVistALinkMessage(message.ToXmlString());
			ValidateMessageInitialization(info, copy);
			Assert.AreNotSame(message, copy);
			return copy;
		}

		/// <summary>
		/// Every valid sample of the kind becomes, through the factory, a message of the kind's
		/// class, type and XSD.
		/// </summary>
		public static void TestMessageTypeAndXsdFileName(MessageTestInfo info)
		{
			foreach(string sample in info.GetValidXmlTestMessagesNames())
				ValidateMessageInitialization(info, _factory.ParseXmlCreateVistALinkMessage(info.GetTestXmlMessageDoc(sample).OuterXml));
		}

		/// <summary>
		/// The deserialization constructor (internal to the library) reads every valid sample, and what it writes reads back
		/// to the same XML.
		/// </summary>
		public static void RunDeserializationConstructorBatchPassTest(MessageTestInfo info)
		{
			foreach(string sample in info.GetValidXmlTestMessagesNames())
			{
				VistALinkMessage message = Deserialize(info, info.GetTestXmlMessageDoc(sample));
				ValidateMessageInitialization(info, message);
				Assert.AreEqual(message.ToXmlString(), Deserialize(info, message.ToXmlDocument()).ToXmlString(), sample);
			}
		}

		/// <summary>
		/// The deserialization constructor refuses every invalid sample with XmlParseException.
		/// </summary>
		public static void RunDeserializationConstructorBatchFailTest(MessageTestInfo info)
		{
			foreach(string sample in info.GetInvalidXmlTestMessagesNames())
			{
				try
				{
					Deserialize(info, info.GetTestXmlMessageDoc(sample));
					Assert.Fail("{0} was read", sample);
				}
				catch(XmlParseException)
				{
				}
			}
		}

		/// <summary>
		/// All the sample checks of a message kind.
		/// </summary>
		public static void BatchTestSimpleParameterlessMessage(MessageTestInfo info)
		{
			TestMessageTypeAndXsdFileName(info);
			RunDeserializationConstructorBatchPassTest(info);
			RunDeserializationConstructorBatchFailTest(info);
		}

		private static VistALinkMessage Deserialize(MessageTestInfo info, XmlDocument doc)
		{
			try
			{
				return (VistALinkMessage)Activator.CreateInstance(info.MessageClassType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { doc }, null);
			}
			catch(TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
