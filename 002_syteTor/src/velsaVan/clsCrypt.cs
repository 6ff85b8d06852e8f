/*
 * Wraps native hex encode and decode routines from dwSysFunctions.dll for strings and byte arrays.
 * Init stores an integer key array and a main key, and every call passes both to the native side,
 * the main key as UTF-8 bytes. Encrypt and EncryptBA turn data into hex text, while Decrypt and
 * DecryptBA turn hex text back into a string or bytes. Each conversion sizes an output buffer,
 * reads the length the native call reports in a one-element array, retries once with that size and
 * trims the result.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace syteTor.velsaVan
{
    public class clsCrypt
    {
        /// <summary>
        /// A return of 0 makes the managed side retry with the length left in the one-element size
        /// array. That array carries the buffer capacity in and the used length out.
        /// </summary>
        [DllImport("dwSysFunctions.dll")]
        public static extern Int32 ext_DecodeFromHex(
           Int32[] lpInnerKey, byte[] MainWord, byte[] hex, Int32 sizein, byte[] str, Int32[] sizeout);

        [DllImport("dwSysFunctions.dll")]
        public extern static void ext_HexToStr
           (byte[] HexData, Int32 lenIN, byte[] StrData, Int32[] lenOut);

        [DllImport("dwSysFunctions.dll")]
        public extern static void ext_DecodeHex
           (Int32[] lpInnerKey, byte[] HexData, Int32 length);

        [DllImport("dwSysFunctions.dll")]
        public static extern Int32 ext_EncodeToHex(
           Int32[] lpInnerKey,
           byte[] MainWord,
           byte[] str, Int32 sizein,
           byte[] hex, Int32[] sizeout);
        private String m_MainKey = "";
        private Int32[] m_lpInnerKey = null;
        /// <summary>
        /// Uses UTF-8, the same encoding applied to the keys, the input text and the returned hex
        /// text.
        /// </summary>
        static public byte[] StrToByteArray(String str)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(str);
        }
        static public String ByteArrayToStr(byte[] dBytes, Int32 index, Int32 count)
        {
            return Encoding.UTF8.GetString(dBytes, index, count);
        }

        private string EncodeToHex(string data)
        {
            // Null, empty or whitespace-only text encodes to an empty string without calling
            // native code.
            if (String.IsNullOrWhiteSpace(data))
            {
                return "";
            }
            byte[] strBuffer = StrToByteArray(data);
            byte[] hexBuffer = null;
            // Starts with two output bytes per input byte. For example, "abc" is 3 UTF-8 bytes, so
            // the buffer starts at 6.
            int hexBufLen = strBuffer.Length * 2;
            int[] sizeOut = new int[1];
            sizeOut[0] = hexBufLen;
            Array.Resize(ref hexBuffer, sizeOut[0]);
            byte[] bufName = StrToByteArray(m_MainKey);
            // On 0, the buffer is resized to the length the call left in sizeOut[0], and the call
            // is repeated.
            if (ext_EncodeToHex(m_lpInnerKey, bufName, strBuffer, strBuffer.Length, hexBuffer, sizeOut) == 0)
            {
                Array.Resize(ref hexBuffer, sizeOut[0]);
                ext_EncodeToHex(m_lpInnerKey, bufName, strBuffer, strBuffer.Length, hexBuffer, sizeOut);
            }
            // Trims to the reported length so that unused buffer bytes never reach the returned
            // text.
            Array.Resize(ref hexBuffer, sizeOut[0]);
            return ByteArrayToStr( hexBuffer, 0, sizeOut[0]);

        }
        private string DecodeFromHex(string data)
        {
            if(String.IsNullOrWhiteSpace(data))
            {
                return "";
            }
            // The input length passed is the character count of the hex text, and the output
            // buffer starts at twice that.
            int hexBufLen = data.Length;
            int strBufLen = data.Length * 2;
            byte[] strBuffer = new byte[strBufLen];
            byte[] bufName = StrToByteArray(m_MainKey);
            int[] outLen = new int[1];
            byte[] hexBuffer = StrToByteArray(data);
            outLen[0] = strBufLen;
            if (ext_DecodeFromHex(m_lpInnerKey, bufName, hexBuffer, hexBufLen, strBuffer, outLen) == 0)
            {
                strBuffer = new byte[outLen[0]];
                // A second failure returns an empty string, the same result as empty input.
                if (ext_DecodeFromHex(m_lpInnerKey, bufName, hexBuffer, hexBufLen, strBuffer, outLen) == 0)
                {
                    return "";
                }
            }
            Array.Resize(ref strBuffer, outLen[0]);
            return ByteArrayToStr(strBuffer, 0, outLen[0]);
        }
        /// <summary>
        /// Same steps as EncodeToHex, but it takes raw bytes, so binary data skips the UTF-8 step
        /// on input.
        /// </summary>
        private string EncodeBAToHex(byte[] data)
        {
            if (data == null || data.Length==0)
            {
                return "";
            }
            byte[] strBuffer = data;
            byte[] hexBuffer = null;
            int hexBufLen = strBuffer.Length * 2;
            int[] sizeOut = new int[1];
            sizeOut[0] = hexBufLen;
            Array.Resize(ref hexBuffer, sizeOut[0]);
            byte[] bufName = StrToByteArray(m_MainKey);
            if (ext_EncodeToHex(m_lpInnerKey, bufName, strBuffer, strBuffer.Length, hexBuffer, sizeOut) == 0)
            {
                Array.Resize(ref hexBuffer, sizeOut[0]);
                ext_EncodeToHex(m_lpInnerKey, bufName, strBuffer, strBuffer.Length, hexBuffer, sizeOut);
            }
            Array.Resize(ref hexBuffer, sizeOut[0]);
            return ByteArrayToStr(hexBuffer, 0, sizeOut[0]);

        }
        /// <summary>
        /// Byte-array counterpart of DecodeFromHex. Blank input or two failed native calls give
        /// null instead of an empty string.
        /// </summary>
        private byte[] DecodeBAFromHex(string data)
        {
            if (String.IsNullOrWhiteSpace(data))
            {
                return null;
            }
            int hexBufLen = data.Length;
            int strBufLen = data.Length * 2;
            byte[] strBuffer = new byte[strBufLen];
            byte[] bufName = StrToByteArray(m_MainKey);
            int[] outLen = new int[1];
            byte[] hexBuffer = StrToByteArray(data);
            outLen[0] = strBufLen;
            if (ext_DecodeFromHex(m_lpInnerKey, bufName, hexBuffer, hexBufLen, strBuffer, outLen) == 0)
            {
                strBuffer = new byte[outLen[0]];
                if (ext_DecodeFromHex(m_lpInnerKey, bufName, hexBuffer, hexBufLen, strBuffer, outLen) == 0)
                {
                    return null;
                }
            }
            Array.Resize(ref strBuffer, outLen[0]);
            return strBuffer;
        }

        /// <summary>
        /// Stores the keys that every later conversion passes on, without checking them, and always
        /// returns true. Conversions made before Init pass a null key array.
        /// </summary>
        public bool Init(Int32[] lpInnerKey, String MainKey)
        {
            m_lpInnerKey = lpInnerKey;
            m_MainKey = MainKey;

            return true;

        }
        public String Encrypt(string strData)
        {
            return EncodeToHex(strData);
        }
        public String Decrypt(string strData)
        {
            return DecodeFromHex(strData);
        }
        public String EncryptBA(byte[] bData)
        {
            return EncodeBAToHex(bData);
        }
        public Byte[] DecryptBA(string strData)
        {
            return DecodeBAFromHex(strData);
        }
    }
}
