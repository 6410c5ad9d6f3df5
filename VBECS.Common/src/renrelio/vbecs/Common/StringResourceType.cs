namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Kind of a string taken from the application resources; StrRes tags every item it builds
	/// with one of these.
	/// </summary>
	public enum StringResourceType
	{
		Other,
		ResourceRetrievalFailure,
		Confirmation,
		Information,
		Error,
		Validation,
		SystemError,
		SystemConfirmation,
		SystemValidation,
		Tooltip,
		/// <summary>
		/// The same value as Tooltip, so either spelling tells a tooltip.
		/// </summary>
		ToolTip = Tooltip,
		Error_Tooltip,
		HelpFileMappings,
		Title
	}
}
