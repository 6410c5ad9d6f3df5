namespace NAnt.WinForm
{
	/// <summary>
	/// A display of an action's progress through its checkpoints.
	/// </summary>
	public interface IProgressableItem
	{
		void Init(CheckPoint[] checkPoints);
		/// <summary>
		/// A step finished: "stepID", or "stepID|subID" for a step reported within a running one.
		/// </summary>
		void OnActionFinished(string actionPath);
		void OnBuildFinished(bool success);
	}
}
