/*
 * Builds the text of this library's exception messages from an embedded resource table. The nested
 * Exceptions class owns one static ResourceManager. Each of its static methods fetches one fixed
 * key with GetString and passes the raw text, plus its own arguments in order, to
 * SR.GetFormatString. GetFormatString fills the placeholders, and if that fails for any reason it
 * returns StringRetrievalFailureMessage instead. Neither class can be instantiated, and the only
 * shared state is that readonly ResourceManager.
 */
using System;
using System.Resources;
using System.Diagnostics.CodeAnalysis;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Localized message builders. Each method's name matches its resource key, and its argument
	/// count matches the placeholders in that resource text.
	/// </summary>
	internal sealed class SR 
    {
		/// <summary>
		/// There are no instances; all access goes through static members.
		/// </summary>
		private SR() 
        {
        }

		/// <summary>
		/// Message to use if a string cannot be retrieved from the application resources for some reason
		/// </summary>
        public const string StringRetrievalFailureMessage = "There was an error while retrieving string from application resources";

		/// <summary>
		/// For the root "Exceptions" the base name becomes
		/// "renrelio.vbecs.DAL.VistALink.OpenLibrary.Exceptions", searched in the assembly that
		/// contains SR. Each call builds a new manager, and Exceptions calls this once, from its
		/// static field initializer.
		/// </summary>
		private static ResourceManager CreateResourceManagerInstance(string resourceFileNameRoot)
		{
			// The base name must match the manifest name of the embedded resource. Moving the resx
			// or renaming the namespace makes every lookup fail.
			return new ResourceManager(String.Format("renrelio.vbecs.DAL.VistALink.OpenLibrary.{0}", resourceFileNameRoot),
											System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Only the formatting step is guarded. GetString runs in the caller before this method is
		/// entered, so exceptions from the lookup itself are not caught here.
		/// </summary>
		private static string GetFormatString(string rawString, params object[] args)
		{
			// The catch below names no exception type, so it absorbs every failure from
			// String.Format. A lone brace in resource text, as in "value {", throws
			// FormatException and yields the fallback, so literal braces must be doubled. A null
			// argument is formatted as an empty string, so "port {0}" with null gives "port ".
			// With no arguments, text without braces comes back unchanged.
			try
			{
				// String.Format throws ArgumentNullException when the resource is missing
				// (rawString null). It throws FormatException when the text references a
				// placeholder beyond the supplied arguments, e.g. "{2}" with two arguments.
				return String.Format(rawString, args);
			}
			catch
			{
				// Any formatting failure yields this fixed English text instead of an exception,
				// so building an error message can never itself throw.
				return StringRetrievalFailureMessage;
			}
		}

		/// <summary>
		/// String resources in Exception.resx
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1811:AvoidUncalledPrivateCode")]
		internal sealed class Exceptions
        {
			/// <summary>
			/// The ResourceManager is created on first use of this class. GetString looks up
			/// strings in the current UI culture.
			/// </summary>
			private static readonly ResourceManager _resourceManager = CreateResourceManagerInstance("Exceptions");

			/// <summary>
			/// There are no instances; all access goes through static members.
			/// </summary>
			private Exceptions() : base() { }
			
			#region VistALinkConnectionAlreadyOpen
			/// <summary>
			/// Text with no placeholders passes through unchanged, but it still goes through
			/// String.Format, so any literal brace in it has to be doubled.
			/// </summary>
			public static string VistALinkConnectionAlreadyOpen()
			{
				// A missing key makes GetString return null, which produces the fallback message.
				// If the embedded resource itself cannot be found, GetString throws
				// MissingManifestResourceException, and that exception reaches the caller of this
				// method.
				return GetFormatString(_resourceManager.GetString("VistALinkConnectionAlreadyOpen"));
			}
			#endregion

			#region VistALinkConnectionNotOpen
			/// <summary>
			/// The lookup is repeated on every call, so the text follows the CurrentUICulture of
			/// the calling thread at that moment, not the culture active when the manager was
			/// created.
			/// </summary>
			public static string VistALinkConnectionNotOpen()
			{
				return GetFormatString(_resourceManager.GetString("VistALinkConnectionNotOpen"));
			}
			#endregion

			#region VistALinkServerNotReachable
			/// <summary>
			/// The two arguments fill {0} and {1} in the order given. A text that uses only {0}
			/// still formats, and arg1 is then silently ignored.
			/// </summary>
			public static string VistALinkServerNotReachable(object arg0, object arg1)
			{
				// Arguments are formatted with CurrentCulture, which can differ from the
				// CurrentUICulture that chose the text, so numbers inside a message follow the
				// former.
				return GetFormatString(_resourceManager.GetString("VistALinkServerNotReachable"), arg0, arg1);
			}
			#endregion

			#region VistALinkConnectionLost
			/// <summary>
			/// Value-type arguments such as ports or counts are boxed into the object parameters.
			/// Null is accepted and prints as empty.
			/// </summary>
			public static string VistALinkConnectionLost(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkConnectionLost"), arg0, arg1);
			}
			#endregion

			#region VistALinkAnswerTimedOut
			/// <summary>
			/// Only one argument is passed here, so a resource text containing {1} throws
			/// FormatException inside GetFormatString and returns the fallback instead.
			/// </summary>
			public static string VistALinkAnswerTimedOut(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkAnswerTimedOut"), arg0);
			}
			#endregion

			#region VistALinkUnexpectedAnswer
			public static string VistALinkUnexpectedAnswer(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkUnexpectedAnswer"), arg0, arg1);
			}
			#endregion

			#region VistALinkLogonRefused
			public static string VistALinkLogonRefused(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkLogonRefused"), arg0);
			}
			#endregion

			#region VistALinkDivisionNotOffered
			public static string VistALinkDivisionNotOffered(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkDivisionNotOffered"), arg0);
			}
			#endregion

			#region SecSetupAndInroInvalidResponseStatus
			/// <summary>
			/// The key passed to GetString must match the resx entry exactly. Changing the method
			/// name alone does not change the lookup.
			/// </summary>
			public static string SecSetupAndInroInvalidResponseStatus(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("SecSetupAndInroInvalidResponseStatus"), arg0);
			}
			#endregion

			#region VlSimpleResponseMsgWrongResponseStatus
			public static string VlSimpleResponseMsgWrongResponseStatus(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VlSimpleResponseMsgWrongResponseStatus"), arg0);
			}
			#endregion

			#region XmlParseCDataNotFoundWhereExpected
			/// <summary>
			/// The fallback is fixed English text and contains none of the arguments, so a
			/// formatting failure here loses the element name that would have been reported.
			/// </summary>
			public static string XmlParseCDataNotFoundWhereExpected(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("XmlParseCDataNotFoundWhereExpected"), arg0);
			}
			#endregion

			#region VistAObfuscatorStringToDeobufscateIsTooShort
			/// <summary>
			/// Called with no arguments, so a placeholder in this resource text would produce the
			/// fallback message.
			/// </summary>
			public static string VistAObfuscatorStringToDeobufscateIsTooShort()
			{
				return GetFormatString(_resourceManager.GetString("VistAObfuscatorStringToDeobufscateIsTooShort"));
			}
			#endregion

			#region VistALinkCloseSocketRequestMsgIncorrectHandlerMode
			/// <summary>
			/// Two arguments, substituted positionally. Swapping them at a call site changes the
			/// message without any error.
			/// </summary>
			public static string VistALinkCloseSocketRequestMsgIncorrectHandlerMode(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkCloseSocketRequestMsgIncorrectHandlerMode"), arg0, arg1);
			}
			#endregion

			#region PartialSuccessInvalidResponseStatus
			public static string PartialSuccessInvalidResponseStatus(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("PartialSuccessInvalidResponseStatus"), arg0);
			}
			#endregion

			#region RpcParameterCollectionDuplicateParameterPosition
			public static string RpcParameterCollectionDuplicateParameterPosition(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("RpcParameterCollectionDuplicateParameterPosition"), arg0);
			}
			#endregion

			#region VistAObfuscatorStringToDeobufscateIsInvalid
			public static string VistAObfuscatorStringToDeobufscateIsInvalid()
			{
				// With no arguments, the params array is empty, so only resource text free of
				// placeholders formats successfully.
				return GetFormatString(_resourceManager.GetString("VistAObfuscatorStringToDeobufscateIsInvalid"));
			}
			#endregion

			#region MalformedVistALinkMessageXmlString
			public static string MalformedVistALinkMessageXmlString()
			{
				return GetFormatString(_resourceManager.GetString("MalformedVistALinkMessageXmlString"));
			}
			#endregion

			#region VistASecurityCodeInputStringIsTooShort
			/// <summary>
			/// Both arguments are taken as object, so the compiler does not check their types.
			/// Whatever is passed is printed through its string form.
			/// </summary>
			public static string VistASecurityCodeInputStringIsTooShort(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistASecurityCodeInputStringIsTooShort"), arg0, arg1);
			}
			#endregion

			#region XmlParseMoreThanOneElementWasFound
			public static string XmlParseMoreThanOneElementWasFound(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("XmlParseMoreThanOneElementWasFound"), arg0, arg1);
			}
			#endregion

			#region DivisionListAtLeastTwoEntriesRequired
			public static string DivisionListAtLeastTwoEntriesRequired()
			{
				return GetFormatString(_resourceManager.GetString("DivisionListAtLeastTwoEntriesRequired"));
			}
			#endregion

			#region VistASecurityCodeSuppliedSecurityStringWasInvalid
			public static string VistASecurityCodeSuppliedSecurityStringWasInvalid(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistASecurityCodeSuppliedSecurityStringWasInvalid"), arg0);
			}
			#endregion

			#region InvalidRpcParameterPosition
			/// <summary>
			/// Three arguments map to {0}, {1} and {2}. A text that references {3} would fall back
			/// to the fixed message.
			/// </summary>
			public static string InvalidRpcParameterPosition(object arg0, object arg1, object arg2)
			{
				return GetFormatString(_resourceManager.GetString("InvalidRpcParameterPosition"), arg0, arg1, arg2);
			}
			#endregion

			#region SecDivisionRequestMessageInvalidIEN
			public static string SecDivisionRequestMessageInvalidIEN(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("SecDivisionRequestMessageInvalidIEN"), arg0);
			}
			#endregion

			#region FaultExceptionFaultMessageReceived
			public static string FaultExceptionFaultMessageReceived(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("FaultExceptionFaultMessageReceived"), arg0, arg1);
			}
			#endregion

			#region ServerConnectionInfoCollectionDuplicateHandle
			/// <summary>
			/// Add passes the type name and then the duplicate handle, so the text uses {0} and
			/// {1}.
			/// </summary>
			public static string ServerConnectionInfoCollectionDuplicateHandle(object arg0, object arg1)
			{
				// Add passes "ServerConnectionInfo" and the rejected handle. Keys compare without
				// case, so adding "bcma" after "BCMA" reports the new spelling, "bcma".
				return GetFormatString(_resourceManager.GetString("ServerConnectionInfoCollectionDuplicateHandle"), arg0, arg1);
			}
			#endregion

			#region TimeoutInputStringIsNotNumeric
			public static string TimeoutInputStringIsNotNumeric()
			{
				return GetFormatString(_resourceManager.GetString("TimeoutInputStringIsNotNumeric"));
			}
			#endregion

			#region MaxNumberOfRpcParametersReached
			public static string MaxNumberOfRpcParametersReached(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("MaxNumberOfRpcParametersReached"), arg0);
			}
			#endregion

			#region XmlDeserializationFailedDueToInnerException
			/// <summary>
			/// Callers pass a type name and an element name. An extra placeholder in the resource
			/// would yield the fallback message.
			/// </summary>
			public static string XmlDeserializationFailedDueToInnerException(object arg0, object arg1)
			{
				// RpcRequest passes its runtime type name and "RpcContext".
				// ServerConnectionInfo.Parse passes "ServerConnectionInfo" and the element name.
				// The collection passes "ServerConnectionInfoCollection" and the child's name. The
				// result becomes an XmlParseException message, and the inner exception keeps the
				// cause even when the fallback text is used.
				return GetFormatString(_resourceManager.GetString("XmlDeserializationFailedDueToInnerException"), arg0, arg1);
			}
			#endregion

			#region VersionNumberIncorrectInputStringFormat
			public static string VersionNumberIncorrectInputStringFormat(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VersionNumberIncorrectInputStringFormat"), arg0);
			}
			#endregion

			#region XmlMessageParseCausedExceptionInConstructor
			public static string XmlMessageParseCausedExceptionInConstructor(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("XmlMessageParseCausedExceptionInConstructor"), arg0, arg1);
			}
			#endregion

			#region SecLogonSuccessRespMsgInvalidStatus
			public static string SecLogonSuccessRespMsgInvalidStatus(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("SecLogonSuccessRespMsgInvalidStatus"), arg0);
			}
			#endregion

			#region VistALinkMessageXmlDocumentElementNotFound
			public static string VistALinkMessageXmlDocumentElementNotFound(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkMessageXmlDocumentElementNotFound"), arg0);
			}
			#endregion

			#region ParameterCannotBeBlankOrSpacesOnly
			public static string ParameterCannotBeBlankOrSpacesOnly(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("ParameterCannotBeBlankOrSpacesOnly"), arg0);
			}
			#endregion

			#region VersionNumberObjectToCompareIsOfWrongType
			public static string VersionNumberObjectToCompareIsOfWrongType(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VersionNumberObjectToCompareIsOfWrongType"), arg0);
			}
			#endregion

			#region ServerConnectionInfoPortNumberIsOutOfRange
			/// <summary>
			/// ServerConnectionInfo passes the inclusive bounds MinPort and MaxPort as {0} and {1}.
			/// </summary>
			public static string ServerConnectionInfoPortNumberIsOutOfRange(object arg0, object arg1)
			{
				// With MinPort 1 and MaxPort 65534 the text receives the boxed integers 1 and
				// 65534. The rejected port itself, such as 0 or 65535, is not passed in.
				return GetFormatString(_resourceManager.GetString("ServerConnectionInfoPortNumberIsOutOfRange"), arg0, arg1);
			}
			#endregion

			#region VistASecurityCodeDisallowedCharFoundInInputString
			public static string VistASecurityCodeDisallowedCharFoundInInputString(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistASecurityCodeDisallowedCharFoundInInputString"), arg0, arg1);
			}
			#endregion

			#region VistALinkSecurityVersionMismatch
			public static string VistALinkSecurityVersionMismatch(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkSecurityVersionMismatch"), arg0, arg1);
			}
			#endregion

			#region VistALinkMessageSourceXmlDocPreservesWhiteSpace
			public static string VistALinkMessageSourceXmlDocPreservesWhiteSpace()
			{
				// No arguments are passed. The resource text is returned as stored, apart from
				// doubled braces collapsing to single ones.
				return GetFormatString(_resourceManager.GetString("VistALinkMessageSourceXmlDocPreservesWhiteSpace"));
			}
			#endregion

			#region SecurityLogonRequestUnableToParseAccessCodes
			public static string SecurityLogonRequestUnableToParseAccessCodes(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("SecurityLogonRequestUnableToParseAccessCodes"), arg0);
			}
			#endregion

			#region TimeoutInputStringIsNull
			public static string TimeoutInputStringIsNull()
			{
				return GetFormatString(_resourceManager.GetString("TimeoutInputStringIsNull"));
			}
			#endregion

			#region RpcParametersCollectionInconsistencyFound
			public static string RpcParametersCollectionInconsistencyFound(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("RpcParametersCollectionInconsistencyFound"), arg0);
			}
			#endregion

			#region InvalidNumberOfAttempts
			public static string InvalidNumberOfAttempts(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("InvalidNumberOfAttempts"), arg0);
			}
			#endregion

			#region DuplicateIndexKeyDuringRpcArrayParameterDeserialization
			/// <summary>
			/// The value passed as arg0 reaches the text only through String.Format. If formatting
			/// fails, the caller gets the fixed fallback, which drops it.
			/// </summary>
			public static string DuplicateIndexKeyDuringRpcArrayParameterDeserialization(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("DuplicateIndexKeyDuringRpcArrayParameterDeserialization"), arg0);
			}
			#endregion

			#region TimeoutSuppliedValueIsInvalid
			public static string TimeoutSuppliedValueIsInvalid(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("TimeoutSuppliedValueIsInvalid"), arg0);
			}
			#endregion

			#region ServerConnectionInfoBlankIpString
			public static string ServerConnectionInfoBlankIpString(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("ServerConnectionInfoBlankIpString"), arg0);
			}
			#endregion

			#region RpcParameterNullValuesAreNotAllowed
			/// <summary>
			/// Passing null as arg0 does not throw here; it is formatted as an empty substitution.
			/// </summary>
			public static string RpcParameterNullValuesAreNotAllowed(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("RpcParameterNullValuesAreNotAllowed"), arg0);
			}
			#endregion

			#region XmlParseCheckAttributeValueMismatch
			/// <summary>
			/// Four arguments; the resource text may use {0} through {3}.
			/// </summary>
			public static string XmlParseCheckAttributeValueMismatch(object arg0, object arg1, object arg2, object arg3)
			{
				return GetFormatString(_resourceManager.GetString("XmlParseCheckAttributeValueMismatch"), arg0, arg1, arg2, arg3);
			}
			#endregion

			#region FaultExceptionCorruptedFaultMessageReceived
			public static string FaultExceptionCorruptedFaultMessageReceived()
			{
				return GetFormatString(_resourceManager.GetString("FaultExceptionCorruptedFaultMessageReceived"));
			}
			#endregion

			#region UnknownRpcParameterXmlFound
			/// <summary>
			/// Two positional arguments. The order the caller uses must match the placeholder order
			/// in the resource text.
			/// </summary>
			public static string UnknownRpcParameterXmlFound(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("UnknownRpcParameterXmlFound"), arg0, arg1);
			}
			#endregion

			#region VistASecurityCodeCannotBeConstructedFromNullObject
			public static string VistASecurityCodeCannotBeConstructedFromNullObject()
			{
				return GetFormatString(_resourceManager.GetString("VistASecurityCodeCannotBeConstructedFromNullObject"));
			}
			#endregion

			#region UnableToFindXSDSchemaInResources
			public static string UnableToFindXSDSchemaInResources(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("UnableToFindXSDSchemaInResources"), arg0);
			}
			#endregion

			#region XmlParseRequiredElementNotFound
			/// <summary>
			/// One argument. If the key is absent from the resx, GetString returns null and this
			/// returns StringRetrievalFailureMessage instead of throwing.
			/// </summary>
			public static string XmlParseRequiredElementNotFound(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("XmlParseRequiredElementNotFound"), arg0);
			}
			#endregion

			#region SecSimpleResponseMessageWrongResponseStatus
			public static string SecSimpleResponseMessageWrongResponseStatus(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("SecSimpleResponseMessageWrongResponseStatus"), arg0, arg1);
			}
			#endregion

			#region FaultExceptionNoFaultInfoAvailable
			public static string FaultExceptionNoFaultInfoAvailable()
			{
				return GetFormatString(_resourceManager.GetString("FaultExceptionNoFaultInfoAvailable"));
			}
			#endregion

			#region RpcHandlerVersionMismatch
			public static string RpcHandlerVersionMismatch(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("RpcHandlerVersionMismatch"), arg0, arg1);
			}
			#endregion

			#region XmlParseRequiredAttributeMissing
			/// <summary>
			/// Both arguments are substituted positionally. A text that uses {1} before {0} is
			/// allowed, because placeholders may appear in any order.
			/// </summary>
			public static string XmlParseRequiredAttributeMissing(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("XmlParseRequiredAttributeMissing"), arg0, arg1);
			}
			#endregion

			#region VistAMFormatterDisallowedCharEncountered
			public static string VistAMFormatterDisallowedCharEncountered(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VistAMFormatterDisallowedCharEncountered"), arg0, arg1);
			}
			#endregion

			#region TimeoutValueInInputStringIsTooLarge
			public static string TimeoutValueInInputStringIsTooLarge(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("TimeoutValueInInputStringIsTooLarge"), arg0);
			}
			#endregion

			#region UnableToLoadXSDSchema
			public static string UnableToLoadXSDSchema()
			{
				return GetFormatString(_resourceManager.GetString("UnableToLoadXSDSchema"));
			}
			#endregion

			#region VlMessageFormatIncorrectDocumentElement
			/// <summary>
			/// The text for this key is chosen by CurrentUICulture, while the two arguments are
			/// formatted with CurrentCulture.
			/// </summary>
			public static string VlMessageFormatIncorrectDocumentElement(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("VlMessageFormatIncorrectDocumentElement"), arg0, arg1);
			}
			#endregion

			#region VistAObfuscatorInvalidCharacterInStringToObfuscate
			public static string VistAObfuscatorInvalidCharacterInStringToObfuscate(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistAObfuscatorInvalidCharacterInStringToObfuscate"), arg0);
			}
			#endregion

			#region DivisionInfoCollectionDuplicateIEN
			public static string DivisionInfoCollectionDuplicateIEN(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("DivisionInfoCollectionDuplicateIEN"), arg0);
			}
			#endregion

			#region VistALinkMessageXmlCannotBeXsdValidated
			public static string VistALinkMessageXmlCannotBeXsdValidated(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("VistALinkMessageXmlCannotBeXsdValidated"), arg0);
			}
			#endregion

			#region SecGetUserDemoResponseMsg3ChildNodesAreRequired
			/// <summary>
			/// Three arguments, filling {0} to {2}. Surplus arguments beyond what the text
			/// references are ignored.
			/// </summary>
			public static string SecGetUserDemoResponseMsg3ChildNodesAreRequired(object arg0, object arg1, object arg2)
			{
				return GetFormatString(_resourceManager.GetString("SecGetUserDemoResponseMsg3ChildNodesAreRequired"), arg0, arg1, arg2);
			}
			#endregion

			#region TimeoutInputValueIsNotPositiveInteger
			public static string TimeoutInputValueIsNotPositiveInteger()
			{
				return GetFormatString(_resourceManager.GetString("TimeoutInputValueIsNotPositiveInteger"));
			}
			#endregion

			#region SecurityResponseFailureMsgInvalidResponseStatus
			public static string SecurityResponseFailureMsgInvalidResponseStatus(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("SecurityResponseFailureMsgInvalidResponseStatus"), arg0);
			}
			#endregion

			#region InvalidResponseStatusFoundDuringDeserialization
			/// <summary>
			/// Three positional arguments. A text that references a fourth falls back to the fixed
			/// message.
			/// </summary>
			public static string InvalidResponseStatusFoundDuringDeserialization(object arg0, object arg1, object arg2)
			{
				return GetFormatString(_resourceManager.GetString("InvalidResponseStatusFoundDuringDeserialization"), arg0, arg1, arg2);
			}
			#endregion

			#region StringEnumValueNotFound
			/// <summary>
			/// Two arguments, substituted in order. A null argument prints as empty.
			/// </summary>
			public static string StringEnumValueNotFound(object arg0, object arg1)
			{
				return GetFormatString(_resourceManager.GetString("StringEnumValueNotFound"), arg0, arg1);
			}
			#endregion

			#region TimeoutInputStringSecondsValueIsTooLarge
			public static string TimeoutInputStringSecondsValueIsTooLarge(object arg0)
			{
				return GetFormatString(_resourceManager.GetString("TimeoutInputStringSecondsValueIsTooLarge"), arg0);
			}
			#endregion

			#region FaultMessageFaultStringCannotBeEmpty
			public static string FaultMessageFaultStringCannotBeEmpty()
			{
				return GetFormatString(_resourceManager.GetString("FaultMessageFaultStringCannotBeEmpty"));
			}
			#endregion

			#region ServerConnectionInfoCollectionNullHandle
			/// <summary>
			/// Receives the type name only, as {0}.
			/// </summary>
			public static string ServerConnectionInfoCollectionNullHandle(object arg0)
			{
				// Add passes only the name "ServerConnectionInfo". A text that also uses {1} would
				// yield the fallback message.
				return GetFormatString(_resourceManager.GetString("ServerConnectionInfoCollectionNullHandle"), arg0);
			}
			#endregion

			#region VistaALinkProtocolVersionMismatch
			/// <summary>
			/// The key string is used exactly as it is spelled in the resx.
			/// </summary>
			public static string VistaALinkProtocolVersionMismatch(object arg0, object arg1)
			{
				// Two arguments fill {0} and {1}. As elsewhere, any formatting failure returns the
				// fixed fallback rather than throwing.
				return GetFormatString(_resourceManager.GetString("VistaALinkProtocolVersionMismatch"), arg0, arg1);
			}
			#endregion
		}
	}
}
