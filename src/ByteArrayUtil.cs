/*
 * Reads and writes single bits, big-endian integers of one to four bytes, and hex text inside
 * caller-supplied byte arrays, addressed by byte index and bit number. The bit helpers work on
 * each byte as an eight-character binary string. The integer helpers use an inclusive index range
 * and reverse the byte order used by BitConverter. Any index outside the array or an invalid range
 * raises OverflowException.
 */
using System;
using System.Text;

namespace TcpServerTester
{
    //============================================================================
    //--- バイト配列入出力に関するユーティリティ
    //============================================================================
    public static class ByteArrayUtil
    {
        //----------------------------------------------------------------------
        //--- バイト配列から指定のビットを返す
        //----------------------------------------------------------------------
        static public bool GetBitByByteArray(byte[] tmpByte, int iByteNum, int iBitNum)
        {
            bool isHit = false;

            // Bit numbers must be 0 to 7 and the byte index must lie inside the array, otherwise
            // OverflowException is thrown.
            if (iByteNum < 0 || iBitNum < 0 || iBitNum > 7 || tmpByte.Length - 1 < iByteNum) {
                throw new OverflowException();
            }

            // Left-padding makes the string exactly eight characters: 5 gives "101", then
            // "00000000101", which is trimmed to "00000101". Bit iBitNum is at character
            // 7-iBitNum, so bit 0 is the rightmost, least significant digit.
            string str = "00000000"+Convert.ToString(tmpByte[iByteNum], 2);
            str = str.Substring(str.Length-8);
            if (str[7-iBitNum] == '1') {
                isHit = true;
            }

            return isHit;
        }

        //----------------------------------------------------------------------
        //--- 指定の場所にビット設定する
        //----------------------------------------------------------------------
        static public void SetBitToByteArray(byte[] tmpByte, int iByteNum, int iBitNum, bool bValue)
        {
            if (iByteNum < 0 || iBitNum < 0 || iBitNum > 7 || tmpByte.Length - 1 < iByteNum) {
                throw new OverflowException();
            }

            string str = "00000000"+Convert.ToString(tmpByte[iByteNum], 2);
            str = str.Substring(str.Length-8);
            string str2 = "";
            // Copies the padded string character by character, replacing only the position that
            // holds the chosen bit.
            for (int idx = 0; idx <= 7; ++idx) {
                if (7 - iBitNum != idx) {
                    str2 += str[idx];
                } else {
                    if (bValue) {
                        str2 += "1";
                    } else {
                        str2 += "0";
                    }
                }
            }
            // "11111111" parses to 255, so the Int16 value always fits in a byte.
            tmpByte[iByteNum] = (byte)Convert.ToInt16(str2, 2);
        }

        //----------------------------------------------------------------------
        //--- バイト配列から数値を返す
        //----------------------------------------------------------------------
        static public int GetIntByByteArray(byte[] tmpByte, int iStartNum, int iCloseNum)
        {
            int iValue = 0;
            byte[] dByte = new byte[4];

            // The range is inclusive and may span at most four bytes (iCloseNum-iStartNum is 0 to
            // 3).
            if (iStartNum < 0 || iCloseNum < 0 || tmpByte.Length - 1 < iStartNum || tmpByte.Length - 1 < iCloseNum || iStartNum > iCloseNum || iCloseNum-iStartNum >= sizeof(Int32)) {
                throw new OverflowException();
            }

            for (int idx = iStartNum; idx <= iCloseNum; ++idx) {
                // Reverses the range into dByte. For bytes 01 02 at indices 2..3, dByte becomes 02
                // 01 00 00, which ToInt32 reads as 258 on a little-endian machine. Unfilled high
                // bytes stay zero, so ranges shorter than four bytes are never sign-extended.
                dByte[iCloseNum - iStartNum - (idx - iStartNum)] = tmpByte[idx];
            }
            iValue = BitConverter.ToInt32(dByte, 0);

            return iValue;
        }

        //----------------------------------------------------------------------
        //--- 数値をバイト配列に設定
        //----------------------------------------------------------------------
        static public void SetIntToByteArray(byte[] rcvByte, int iStartNum, int iCloseNum, int iValue)
        {
            if (iStartNum < 0 || iCloseNum < 0 || rcvByte.Length - 1 < iStartNum || rcvByte.Length - 1 < iCloseNum || iStartNum > iCloseNum || iCloseNum-iStartNum >= sizeof(Int32)) {
                throw new OverflowException();
            }

            for (int idx=iStartNum; idx<=iCloseNum; ++idx) {
                rcvByte[idx] = 0;
            }

            byte[] tmpByte = BitConverter.GetBytes(iValue);
            for (int idx = iStartNum; idx <= iCloseNum; ++idx) {
                // Writes the value's low-order bytes at the end of the range, big-endian. 258 into
                // a two-byte range becomes 01 02, and higher bytes that do not fit are dropped.
                rcvByte[idx] = tmpByte[iCloseNum - iStartNum - (idx - iStartNum)];
            }
        }

        //----------------------------------------------------------------------
        //--- バイト配列から指定の範囲をHex文字列にして返す
        //----------------------------------------------------------------------
        static public string GetHexStrByByteArray(byte[] rcvByte, int iStartNum, int iCloseNum)
        {
            string hexStr = "";

            if (iStartNum < 0 || iCloseNum < 0 || rcvByte.Length - 1 < iStartNum || rcvByte.Length - 1 < iCloseNum || iStartNum > iCloseNum) {
                throw new OverflowException();
            }

            // Each byte becomes two lowercase hex digits joined by dashes, for example {0x0a,
            // 0xff} gives "0a-ff".
            for (int idx = iStartNum; idx <= iCloseNum; ++idx) {

                hexStr += rcvByte[idx].ToString("x2");

                if (idx != iCloseNum) {
                    hexStr += "-";
                }
            }

            return hexStr;
        }

        //----------------------------------------------------------------------
        //--- Hex文字列からバイトを返す
        //----------------------------------------------------------------------
        static public byte GetByteByHexStr(string hexStr)
        {
            Int16 tmpInt;
            try {
                // Text that is not valid hex or overflows Int16 yields 0. The byte cast keeps only
                // the low eight bits, so "1ff" returns 0xff.
                tmpInt = Convert.ToInt16(hexStr, 16);
            } catch {
                tmpInt = 0;
            }
            return (byte)tmpInt;
        }
    }
}
