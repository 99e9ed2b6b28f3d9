namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 配置文件类型
	/// </summary>
	public enum ConfigFileType
	{
		AppConfig
	}
}
