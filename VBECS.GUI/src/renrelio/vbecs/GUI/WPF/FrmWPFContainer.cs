namespace renrelio.vbecs.GUI.WPF
{
	/// <summary>
	/// A VBECS form that hosts WPF content; such forms keep no window state of their own.
	/// </summary>
	public class FrmWPFContainer : VbecsBaseForm
	{
		public FrmWPFContainer() : base(false)
		{
		}
	}
}
