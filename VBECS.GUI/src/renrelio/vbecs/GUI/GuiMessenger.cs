/*
 * Shows string-resource messages in Windows Forms message boxes, choosing the title, buttons and
 * icon from each item's resource type. Each public ShowMessageBox overload first turns Information
 * into SystemValidation and Confirmation into SystemConfirmation, then asks the private helpers
 * for text, title, buttons and icon before calling MessageBox.Show. Items of a non-message type
 * (tooltip or title) are shown with a fixed failure text and title instead of their own string.
 * Any exception raised while building or showing the box is caught and replaced by a fixed error
 * box, so callers get a DialogResult rather than an exception.
 */
using System;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI
{
	using renrelio.vbecs.Common;
	using StrRes = renrelio.vbecs.Common.StrRes;
	/// <summary>
	/// Displays string resource messages in message boxes.
	/// </summary>
	public class GuiMessenger
	{
		#region Resource data details retrieval section

		/// <summary>
		/// Prefix shared by the fallback error box and by the non-message text below; it ends with
		/// a newline so the appended detail starts on its own line.
		/// </summary>
		private static readonly string ResourceRetrievalFailureMessageText = 
			"An exception occurred while trying to deliver system message." + Environment.NewLine;
		private const string ResourceRetrievalFailureMessageTitle = 
			"VBECS - String Resource Failure";

		/// <summary>
		/// Static fields initialize in textual order, so this must stay below
		/// ResourceRetrievalFailureMessageText; moved above it, the concatenation would read null
		/// and lose the prefix.
		/// </summary>
		private static readonly string NonMessageFailureMessageText = 
			ResourceRetrievalFailureMessageText + 
			"String resource of non-message type (tooltip, message title etc) was passed in to display in a message box.";

		/// <summary>
		/// Validation types get Warning, confirmations Question and errors Error, while anything
		/// unlisted, including the tooltip and title types, gets no icon.
		/// </summary>
		private static MessageBoxIcon GetMessageBoxIconByMessageType(StringResourceType messageType)
		{
			switch(messageType)
			{
				case StringResourceType.Error:
					return MessageBoxIcon.Error;
                case StringResourceType.Validation:
					return MessageBoxIcon.Warning;
                case StringResourceType.Information:
                    return MessageBoxIcon.Information;
				case StringResourceType.SystemValidation:
					return MessageBoxIcon.Warning;
				case StringResourceType.Confirmation:
					return MessageBoxIcon.Question;
				case StringResourceType.SystemConfirmation:
					return MessageBoxIcon.Question;
				case StringResourceType.SystemError:
					return MessageBoxIcon.Error;
				case StringResourceType.Other:
				default:
					return MessageBoxIcon.None;
			}
		}

		/// <summary>
		/// Only SystemConfirmation yields Yes/No; a plain Confirmation would get OK alone, which is
		/// why the ShowMessageBox overloads convert Confirmation to SystemConfirmation before
		/// calling this.
		/// </summary>
		private static MessageBoxButtons GetMessageBoxButtonsByMessageType(StringResourceType messageType)
		{
			return (messageType == StringResourceType.SystemConfirmation) ? 
				MessageBoxButtons.YesNo : MessageBoxButtons.OK;
		}

        /// <summary>
        /// Returns a message given the resource type i.e. Validation, Information, Error, etc.
        /// </summary>
        public static DialogResult ShowMessageBox(
            StrRes.StringResourceItem strResItem)
        {
            // The catch covers the resource lookups in GetMessageTitle as well as MessageBox.Show
            // itself.
            try
            {
                // Normalizes the type before the helpers read it: Information becomes
                // SystemValidation, which keeps the Information title but switches the icon to
                // Warning; Confirmation becomes SystemConfirmation, so a Confirmation item ends up
                // with Yes/No buttons, a Question icon and the Confirmation title.
                if (strResItem.ResType == StringResourceType.Information)
                {
                    strResItem.ResType = StringResourceType.SystemValidation;
                }
                if (strResItem.ResType == StringResourceType.Confirmation)
                {
                    strResItem.ResType = StringResourceType.SystemConfirmation;
                }

                // Text, title, buttons and icon are all derived from the already normalized
                // ResType, so every helper sees the same value.
                return MessageBox.Show(
                    ExtractMessageBoxStringFromResourceItem(strResItem),
					GetMessageTitle(strResItem.ResType),
					GetMessageBoxButtonsByMessageType(strResItem.ResType),
					GetMessageBoxIconByMessageType(strResItem.ResType));
            }
            catch (Exception xcp)
            {
                // The fallback box has only an OK button, so a caller testing for DialogResult.Yes
                // treats a failure as not confirmed.
                return DisplayStringResourceRetrievalExceptionMessageBox(xcp);
            }
        }

        /// <summary>
        /// Returns a message given the resource type i.e. Validation, Information, Error, etc. Also selects
        /// the given button as the default.
        /// </summary>
        public static DialogResult ShowMessageBox(
			StrRes.StringResourceItem strResItem, 
			MessageBoxDefaultButton defaultButton)
		{
            try
            {
                if (strResItem.ResType == StringResourceType.Information)
                {
                    strResItem.ResType = StringResourceType.SystemValidation;
                }
                if (strResItem.ResType == StringResourceType.Confirmation)
                {
                    strResItem.ResType = StringResourceType.SystemConfirmation;
                }

                // Same as the first overload except the chosen default button is passed through;
                // with Yes/No buttons, MessageBoxDefaultButton.Button2 preselects No.
                return MessageBox.Show(
					ExtractMessageBoxStringFromResourceItem(strResItem),
					GetMessageTitle(strResItem.ResType),
					GetMessageBoxButtonsByMessageType(strResItem.ResType),
					GetMessageBoxIconByMessageType(strResItem.ResType),
					defaultButton);
            }
            catch (Exception xcp)
            {
                return DisplayStringResourceRetrievalExceptionMessageBox(xcp);
            }
		}

        /// <summary>
        /// Returns a message given the resource type i.e. Validation, Information, Error, etc. Also adds a
        /// custom title to the message box.
        /// </summary>
		public static DialogResult ShowMessageBox(StrRes.StringResourceItem strResItem, string messageTitle)
        {
            try
            {
                if (strResItem.ResType == StringResourceType.Information)
                {
                    strResItem.ResType = StringResourceType.SystemValidation;
                }
                if (strResItem.ResType == StringResourceType.Confirmation)
                {
                    strResItem.ResType = StringResourceType.SystemConfirmation;
                }

                // The caller's title is appended to the type title, so a Validation item shown
                // with "Order" gets the Validation resource title followed by " - Order".
                return MessageBox.Show(
					ExtractMessageBoxStringFromResourceItem(strResItem), 
					GetMessageTitle(strResItem.ResType) + " - " + messageTitle,
					GetMessageBoxButtonsByMessageType(strResItem.ResType),
					GetMessageBoxIconByMessageType(strResItem.ResType));
            }
            catch (Exception xcp)
            {
                return DisplayStringResourceRetrievalExceptionMessageBox(xcp);
            }
        }

        /// <summary>
        /// Returns a message given the resource type i.e. Validation, Information, Error, etc. Also overrides the
        /// default title of the message box.
        /// </summary>
        public static DialogResult ShowMessageBox(StrRes.StringResourceItem strResItem, 
			StrRes.StringResourceItem strOverrideMessageTitleResItem)
		{
            try
            {
                if (strResItem.ResType == StringResourceType.Information)
                {
                    strResItem.ResType = StringResourceType.SystemValidation;
                }
                if (strResItem.ResType == StringResourceType.Confirmation)
                {
                    strResItem.ResType = StringResourceType.SystemConfirmation;
                }

                // The override title is used as is, so for a non-message item the failure text
                // appears under the override title rather than under the failure title.
                return MessageBox.Show(
                    ExtractMessageBoxStringFromResourceItem(strResItem),
                    strOverrideMessageTitleResItem.ResString,
					GetMessageBoxButtonsByMessageType(strResItem.ResType),
					GetMessageBoxIconByMessageType(strResItem.ResType));
            }
            catch (Exception xcp)
            {
                return DisplayStringResourceRetrievalExceptionMessageBox(xcp);
            }
		}

        /// <summary>
        /// Returns a message given the resource type i.e. Validation, Information, Error, etc. with an owner window.
        /// </summary>
		public static DialogResult ShowMessageBox(IWin32Window owner, StrRes.StringResourceItem strResItem)
		{
            try
            {
                if (strResItem.ResType == StringResourceType.Information)
                {
                    strResItem.ResType = StringResourceType.SystemValidation;
                }
                if (strResItem.ResType == StringResourceType.Confirmation)
                {
                    strResItem.ResType = StringResourceType.SystemConfirmation;
                }

                // Passing the owner makes the box modal to that window rather than to whichever
                // window is currently active.
                return MessageBox.Show(
					owner,
					ExtractMessageBoxStringFromResourceItem(strResItem), 
					GetMessageTitle(strResItem.ResType),
					GetMessageBoxButtonsByMessageType(strResItem.ResType),
					GetMessageBoxIconByMessageType(strResItem.ResType)); 
            }
            catch (Exception xcp)
            {
                return DisplayStringResourceRetrievalExceptionMessageBox(xcp);
            }
		}

        /// <summary>
        /// Returns a message given the resource type i.e. Validation, Information, Error, etc. with an owner
        /// window and a message title override.
        /// </summary>
        public static DialogResult ShowMessageBox(IWin32Window owner, StrRes.StringResourceItem strResItem, string messageTitle)
        {
            try
            {
                if (strResItem.ResType == StringResourceType.Information)
                {
                    strResItem.ResType = StringResourceType.SystemValidation;
                }
                if (strResItem.ResType == StringResourceType.Confirmation)
                {
                    strResItem.ResType = StringResourceType.SystemConfirmation;
                }

                return MessageBox.Show(
                    owner,
                    ExtractMessageBoxStringFromResourceItem(strResItem),
					GetMessageTitle(strResItem.ResType) + " - " + messageTitle,
					GetMessageBoxButtonsByMessageType(strResItem.ResType),
					GetMessageBoxIconByMessageType(strResItem.ResType));
            }
            catch (Exception xcp)
            {
                return DisplayStringResourceRetrievalExceptionMessageBox(xcp);
            }
        }

		/// <summary>
		/// Displays custom message generated for all failures of MessageBox string resource
		/// extraction
		/// </summary>
		private static DialogResult DisplayStringResourceRetrievalExceptionMessageBox(Exception xcp)
		{
			// A null exception adds nothing to the fixed text; otherwise only the exception's
			// Message is appended, without its stack trace.
			return MessageBox.Show(
				ResourceRetrievalFailureMessageText + (xcp == null ? string.Empty : xcp.Message), 
				ResourceRetrievalFailureMessageTitle, 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error);
		}

		/// <summary>
		/// Retrieves message resource text
		/// </summary>
		private static string ExtractMessageBoxStringFromResourceItem(StrRes.StringResourceItem strResItem)
		{
			// Tooltips and titles are not meant to be shown as messages, so their text is replaced
			// by the fixed explanation instead of being displayed.
			if(IsNonMessageType(strResItem.ResType))
				return NonMessageFailureMessageText;
			else
				return strResItem.ResString;
		}

		/// <summary>
		/// Retrieves message title from resource
		/// </summary>
		private static string GetMessageTitle(StringResourceType messageType)
		{
			// Checked before the switch so non-message types get the failure title; the switch
			// below therefore never sees them, and its default branch only catches Other and any
			// other unlisted type.
			if(IsNonMessageType(messageType))
				return ResourceRetrievalFailureMessageTitle;

			switch(messageType)
			{
				case StringResourceType.Error:
					return StrRes.MessageTitles.GuiMessageTitle.SystemError().ResString;
                case StringResourceType.Validation:
					return StrRes.MessageTitles.GuiMessageTitle.Validation().ResString;
                case StringResourceType.Information:
                    return StrRes.MessageTitles.GuiMessageTitle.Information().ResString;
				case StringResourceType.SystemValidation:
					// SystemValidation, the type Information is turned into by ShowMessageBox,
					// still uses the Information title.
					return StrRes.MessageTitles.GuiMessageTitle.Information().ResString;
				case StringResourceType.Confirmation:
					return StrRes.MessageTitles.GuiMessageTitle.Confirmation().ResString;
				case StringResourceType.SystemConfirmation:
					return StrRes.MessageTitles.GuiMessageTitle.Confirmation().ResString;
				case StringResourceType.Other:
				default:
					return StrRes.MessageTitles.GuiMessageTitle.Other().ResString;
			}
		}

		/// <summary>
		/// Verifies if string resource type is non-message type (tooltip, group caption etc)
		/// used to handle message delivery failure
		/// </summary>
		private static bool IsNonMessageType(StringResourceType messageType)
		{
			// Error_Tooltip, ToolTip and Title are the only types treated as non-messages; every
			// other type, including Other, is displayed with its own text.
			switch(messageType)
			{
				case StringResourceType.Error_Tooltip:
				case StringResourceType.ToolTip:
				case StringResourceType.Title:
					return true;
				default:
					return false;
			}
		}
        #endregion Resource data details retrieval section
    }
}
