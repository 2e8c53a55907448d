/*
 * Decodes quoted-printable mail text into bytes and then text, and encodes text the other way.
 * Decoding first drops lone CR and LF characters and then removes soft line breaks. It then walks
 * the string: each plain character becomes one byte, each =XX triple becomes the byte it names,
 * and a shorter tail after '=' is copied literally. decode reads the resulting bytes with the
 * given code page, which is gb18030 unless another is named.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using backlink.net.Interface;
namespace backlink.net.Email
{
    /// <summary>
    /// 用于对经过Quoted-Printable编码过后的数据块进行解码
    /// </summary>
    public class DecodeQuotedPrintable : ImailDecode
    {
        /// <summary>
        /// 将字节数据块写入到流中
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="bytes"></param>
        private static void WriteBytes(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// 去除不成对的回车和换行符
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string RemoveNewLine(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            StringBuilder stringBuilder = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                // A CR is kept only when the next character is LF, and an LF only when the
                // character before it in the input is CR, so "a\rb\nc\r\n" becomes "abc\r\n".
                if (text[i] != '\r' || i + 1 < text.Length && text[i + 1] == '\n')
                {
                    if (text[i] != '\n' || (i - 1 >= 0 && text[i - 1] == '\r'))
                    {
                        stringBuilder.Append(text[i]);
                    }
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        ///识别并处理软回车（就是行尾的“=”  后续的数据应与本行首数据相连）
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string RunHuiChe(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            //替换软回车字符串
            text = RemoveNewLine(text);
            // Lone breaks are already gone here, so only the CRLF form of a soft break is left to
            // match: "ab=\r\ncd" becomes "abcd".
            return Regex.Replace(text, "=\r\n", "");
        }


        /// <summary>
        /// 将ascii码解码成原始格式
        /// </summary>
        /// <param name="subString"></param>
        /// <returns></returns>
        private static byte[] BytesSubstring(string subString)
        {
            if (subString == null)
            {
                throw new ArgumentNullException("subString");
            }
            // Accepts only a one- or two-character tail that starts with '=', such as "=" or "=4",
            // and returns it unchanged as its ASCII bytes.
            if (subString.Length >= 3)
            {
                throw new ArgumentException("subString不是正确的Quoted-Printable编码子串", "subString");
            }
            if (subString.Length <= 0)
            {
                throw new ArgumentException("subString不是正确的Quoted-Printable编码子串", "subString");
            }
            if (subString[0] != '=')
            {
                throw new ArgumentException("subString不是正确的Quoted-Printable编码子串", "subString");
            }
            return Encoding.ASCII.GetBytes(subString);
        }

        /// <summary>
        /// 解码=27之类的字符 返回相应的解码
        /// </summary>
        /// <param name="subString"></param>
        /// <returns></returns>
        private static byte[] DecodeSubString(string subString)
        {
            if (subString == null)
            {
                throw new ArgumentNullException("subString");
            }
            if (subString.Length != 3)
            {
                throw new ArgumentException("subString必须等于3", "subString");
            }
            if (subString[0] != '=')
            {
                throw new ArgumentException("subString不是正确的Quoted-Printable编码子串", "subString");
            }
            // A triple that holds '?' produces no bytes, so it is dropped from the output.
            if (subString.Contains("?"))
            {
                return new byte[0];
            }
            // The two characters after '=' are read as hex, so "=27" gives byte 0x27. A triple
            // that does not parse, such as "=ZZ", is written back as its own three ASCII bytes.
            try
            {
                string hex = subString.Substring(1);
                byte[] bytes = new byte[]
                {
                    Convert.ToByte(hex, 16)
                };
                //解码成ascii码的值                
                return bytes;
            }
            catch (FormatException)
            {
                //解码出错，则依原样输出
                return Encoding.ASCII.GetBytes(subString);
            }
        }

        /// <summary>
        /// 从QuotedPrintable编码转化为原始编码
        /// </summary>
        /// <param name="toDecode"></param>
        /// <param name="underscoreIsSpace"></param>
        /// <returns></returns>
        private static byte[] DecodeFromQuotedPrintable(string toDecode, bool underscoreIsSpace)
        {
            if (toDecode == null)
            {
                throw new ArgumentNullException("toDecode");
            }
            byte[] array = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                toDecode = RunHuiChe(toDecode);
                int i = 0;
                while (i < toDecode.Length)
                {
                    char c = toDecode[i];
                    if (c != '=')
                    {
                        // When underscoreIsSpace is true an underscore stands for a space (byte
                        // 32); otherwise it is kept. Every other character is cast straight to a
                        // byte, so a character above 255 keeps only its low 8 bits.
                        if (c != '_' || underscoreIsSpace == false)
                        {
                            memoryStream.WriteByte((byte)c);
                        }
                        else
                        {
                            memoryStream.WriteByte(32);
                        }
                    }
                    else
                    {
                        // Fewer than three characters from '=' to the end cannot form a triple, so
                        // the tail is copied as it is and the loop stops.
                        if (toDecode.Length - i < 3)
                        {
                            byte[] tail = BytesSubstring(toDecode.Substring(i));
                            WriteBytes(memoryStream, tail);
                            break;
                        }
                        string triple = toDecode.Substring(i, 3);
                        WriteBytes(memoryStream, DecodeSubString(triple));
                        // Together with the i++ below, this moves past the whole three-character
                        // triple.
                        i += 2;
                    }
                    i++;
                }
                array = memoryStream.ToArray();
            }
            return array;
        }
        /// <summary>
        /// 从给定的字符串中解码被我们进行Quoted-Printable编码的字节数据
        /// </summary>
        /// <param name="toDecode">带解码的字符串</param>
        /// <returns>解码后的字节数据</returns>
        public static byte[] DecodeContentTransferEncoding(string toDecode)
        {
            if (toDecode == null)
            {
                throw new ArgumentNullException("toDecode");
            }
            // Underscores are kept as they are here, because s is false.
            return DecodeFromQuotedPrintable(toDecode, false);
        }

        public string decode(string mailbody, string codepage = "gb18030")
        {
            // Encoding.GetEncoding throws if the code page name is unknown.
            var enc = Encoding.GetEncoding(codepage);
            return enc.GetString(DecodeContentTransferEncoding(mailbody));
        }

        public string encode(string mailbody)
        {
            string result = "";
            // The bytes come from Encoding.Default, the system ANSI code page, so the output
            // depends on the machine the code runs on.
            byte[] bytes = Encoding.Default.GetBytes(mailbody);
            foreach (var v in bytes)
            {
                // Printable ASCII other than '=' (61) is written as it is. Space, '=', control
                // characters and high bytes become '=' plus two upper-case hex digits, so "a b="
                // becomes "a=20b=3D".
                if ((v >= 33 && v <= 60) || (v >= 62 && v <= 126))
                    result += (char)v;
                else
                    result += "=" + v.ToString("X2");

            }

            return result;
        }
    }

}
