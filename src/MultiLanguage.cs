using UnityEngine;


/// <summary>
/// Language-and-region codes as compile-time constants; DataCenter.language starts at
/// Chinese_Simple.
/// </summary>
public class MultiLanguage
{
	public const string Chinese_Simple = "zh_cn-CN"; // 简体中文
	public const string Chinese_tw  = "zh_tw-TW"; // 繁体中文-台湾
	public const string Chinese_hk  = "zh_hk-HK"; // 繁体中文-港澳

	public const string English_usa = "en_us-US"; // 美国
	public const string English_uk = "en_gb-GB"; // 英国
	public const string English_cn = "en_cn-CN"; // 中国


}
