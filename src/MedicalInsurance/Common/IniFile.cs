/*
 * Reads single values from an INI file by scanning its text line by line. The file is read again
 * on every call.
 */
using System;
using System.IO;

namespace MedicalInsurance.Common
{
    /// <summary>
    /// INI配置文件读取（自行解析文本，不调用kernel32）
    /// 文件、节或键不存在时返回空字符串；节名和键名不区分大小写，取第一个匹配的键
    /// </summary>
    public class IniFile
    {
        private string iniPath;

        public IniFile(string path)
        {
            iniPath = path;
        }

        /// <summary>
        /// 读取指定节下的键值
        /// </summary>
        /// <param name="section">节名</param>
        /// <param name="key">键名</param>
        /// <returns>键值，未找到时为""</returns>
        public string ReadValue(string section, string key)
        {
            if (!File.Exists(iniPath))
            {
                return "";
            }
            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(iniPath))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A header line switches the section on or off, so keys are taken only between
                    // the matching header and the next header. Keys before any header are never
                    // matched.
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int index = line.IndexOf('=');
                // index > 0 skips lines that have no '=' or have an empty key, and lines starting
                // with ';' are treated as comments.
                if (inSection && index > 0 && !line.StartsWith(";") && string.Equals(line.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // Only the first '=' splits the line, so 'key = a=b' yields 'a=b'.
                    return line.Substring(index + 1).Trim();
                }
            }
            return "";
        }
    }
}
