/*
 * Carries a user's name info, user info and division as three child elements of an
 * AV.GetUserDemographics Response with Success status. When built directly, all three objects are
 * required to be non-null. When read from XML, each part comes from its own type's Parse, given
 * the child element named by that type's constant. WriteXmlResponseNodeContent writes the parts
 * back in the same order: name info, user info, division.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The signed-on user's name, details and division.
	/// </summary>
	public sealed class SecurityGetUserDemographicsResponseMessage : BaseResponseMessage
	{
		/// <summary>
		/// This matches the RequestTypeName of SecurityGetUserDemographicsRequestMessage.
		/// </summary>
		internal const string ResponseTypeName = "AV.GetUserDemographics";

		private readonly RemoteUserNameInfo _userNameInfo;
		private readonly RemoteUserInfo _userInfo;
		private readonly DivisionInfo _userDivisionInfo;

		public SecurityGetUserDemographicsResponseMessage(RemoteUserNameInfo userNameInfo, RemoteUserInfo userInfo, DivisionInfo userDivisionInfo)
			: base(SecurityResponseMessageType, "secUserDemographicsResponse.xsd", ResponseTypeName, ResponseStatus.Success)
		{
			if(userNameInfo == null)
				throw new ArgumentNullException("userNameInfo");
			if(userInfo == null)
				throw new ArgumentNullException("userInfo");
			if(userDivisionInfo == null)
				throw new ArgumentNullException("userDivisionInfo");

			_userNameInfo = userNameInfo;
			_userInfo = userInfo;
			_userDivisionInfo = userDivisionInfo;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityGetUserDemographicsResponseMessage(XmlDocument sourceDoc)
			: base(SecurityResponseMessageType, "secUserDemographicsResponse.xsd", ResponseTypeName, sourceDoc, ResponseStatus.Success)
		{
			XmlElement responseElement = GetResponseElement(sourceDoc);

			try
			{
				// The three parts are read in order, so the first missing or bad one stops the
				// rest. Any XmlParseException from them is rewrapped with a message that lists all
				// three required element names.
				_userNameInfo = RemoteUserNameInfo.Parse(XmlUtility.ParseGetRequiredElementByUniqueTagName(responseElement, RemoteUserNameInfo.XMLCONSTS_NAME_INFO_NODE_NAME));
				_userInfo = RemoteUserInfo.Parse(XmlUtility.ParseGetRequiredElementByUniqueTagName(responseElement, RemoteUserInfo.XMLCONSTS_USER_INFO_NODE_NAME));
				_userDivisionInfo = DivisionInfo.Parse(XmlUtility.ParseGetRequiredElementByUniqueTagName(responseElement, DivisionInfo.XMLCONSTS_DIVISION_NODE_NAME));
			}
			catch(XmlParseException e)
			{
				throw new XmlParseException(SR.Exceptions.SecGetUserDemoResponseMsg3ChildNodesAreRequired(
					RemoteUserNameInfo.XMLCONSTS_NAME_INFO_NODE_NAME, RemoteUserInfo.XMLCONSTS_USER_INFO_NODE_NAME, DivisionInfo.XMLCONSTS_DIVISION_NODE_NAME), e);
			}
			catch(StringParseException e)
			{
				// A StringParseException from any of the three Parse calls is rewrapped with a
				// message naming the user info element.
				throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(GetType().Name, RemoteUserInfo.XMLCONSTS_USER_INFO_NODE_NAME), e);
			}
		}

		public RemoteUserNameInfo UserNameInfo
		{
			get { return _userNameInfo; }
		}

		public RemoteUserInfo UserInfo
		{
			get { return _userInfo; }
		}

		public DivisionInfo UserDivisionInfo
		{
			get { return _userDivisionInfo; }
		}

		protected override void WriteXmlResponseNodeContent(XmlWriter writer)
		{
			// Each part writes its own element, in the order the deserialization constructor reads
			// them.
			_userNameInfo.WriteUserNameInfoToXml(writer);
			_userInfo.WriteUserInfoToXml(writer);
			_userDivisionInfo.WriteDivisionInfoToXml(writer);
		}
	}
}
