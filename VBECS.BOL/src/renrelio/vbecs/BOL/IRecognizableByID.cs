namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A business object that has an id of its own.
	/// </summary>
	public interface IRecognizableByID
	{
		object GetObjectID();
	}
}
