using System.Collections.Generic;
using VBECS.Common2.Message;

namespace VBECS.Common2.Dto.GlobalConfiguration
{
	/// <summary>
	/// The settings the back-end keeps for one application.
	/// </summary>
	public class GlobalConfigurationDtos : DtoBase
	{
		public IEnumerable<GlobalConfigurationDto> GlobalConfigurations { get; set; }
	}

	public class GlobalConfigurationDto
	{
		public string Key { get; set; }

		public string Value { get; set; }
	}
}
