// Stand-in for Prism's logging facade (Prism.dll).
namespace Prism.Logging
{
	public enum Category
	{
		Debug,
		Exception,
		Info,
		Warn
	}

	public enum Priority
	{
		High,
		Medium,
		Low
	}

	public interface ILoggerFacade
	{
		void Log(string message, Category category, Priority priority);
	}
}
