/*
 * Forwards named resource string lookups to NAnt's ResourceUtils.GetString.
 */
namespace VBECSPatch.Utils
{
    public class ResourcesUtils
    {
        public ResourcesUtils()
		{
		}

		public static string GetString(string name)
		{
			return NAnt.Core.Util.ResourceUtils.GetString(name);
		}
    }
}
