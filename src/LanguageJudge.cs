/*
 * Detects CJK ideographs in a string and, when any are found, swaps ordinary spaces for no-break
 * spaces.
 */
using System;
using UnityEngine;

/**
 * 判断字符串中内容是否存在中文
 */
public class LanguageJudge
{
    private static string noBreakSpace = "\u00A0"; //特殊空格 U+00A0

    public LanguageJudge()
    {

    }

    public static bool IsContainChinese(string str)
    {
        char[] ch = str.ToCharArray();
        for (int i = 0; i < ch.Length; i++)
        {
            // The range U+4E00 to U+9FBB lies in the CJK Unified Ideographs block, and one
            // matching character is enough.
            if (ch[i] >= 0x4e00 && ch[i] <= 0x9fbb)
                return true;

        }

        return false;
    }

    //如果是中文 去掉中间存在的空格
    public static string DeleteSpaceOfChinese(string content)
    {
        bool isChinese = IsContainChinese(content);
        if (isChinese)
        {
            // Every ASCII space becomes U+00A0, which is not a line-break opportunity under
            // Unicode rules.
            return content.Replace(" ", noBreakSpace);
        }
        return content;
    }
}
