/*
 * Each test builds its own small array, calls one or two ByteArrayUtil methods and asserts either
 * the result or an OverflowException. Taken together, the cases fix the contract: end indexes are
 * inclusive, bit 0 is the lowest bit, ints are big-endian and hex output is lowercase.
 */
using System;
using Xunit;

namespace TcpServerTester
{
    public class ByteArrayUtilTests
    {
        [Fact]
        public void GetBitReadsBitZeroAsTheLowest()
        {
            // 0x05 is binary 00000101, so bits 0 and 2 are set and bit 1 is clear.
            byte[] tmpByte = { 0x00, 0x05 };
            Assert.True(ByteArrayUtil.GetBitByByteArray(tmpByte, 1, 0));
            Assert.False(ByteArrayUtil.GetBitByByteArray(tmpByte, 1, 1));
            Assert.True(ByteArrayUtil.GetBitByByteArray(tmpByte, 1, 2));
        }

        [Fact]
        public void SetBitChangesOnlyTheChosenBit()
        {
            byte[] tmpByte = { 0x00, 0x05 };
            ByteArrayUtil.SetBitToByteArray(tmpByte, 1, 7, true);
            ByteArrayUtil.SetBitToByteArray(tmpByte, 1, 0, false);
            // Setting bit 7 turns 0x05 into 0x85, and clearing bit 0 then gives 0x84; byte 0 must
            // stay untouched.
            Assert.Equal(new byte[] { 0x00, 0x84 }, tmpByte);
        }

        [Fact]
        public void GetIntReadsTheRangeFirstByteMostSignificant()
        {
            byte[] tmpByte = { 0xff, 0x12, 0x34, 0x56, 0x78, 0xff };
            // Start 1 and end 2 are both inclusive, so the two bytes 0x12 and 0x34 make 0x1234,
            // and the 0xff guards at each end must not leak in.
            Assert.Equal(0x1234, ByteArrayUtil.GetIntByByteArray(tmpByte, 1, 2));
            Assert.Equal(0x12345678, ByteArrayUtil.GetIntByByteArray(tmpByte, 1, 4));
        }

        [Fact]
        public void SetIntWritesBigEndianInsideTheRange()
        {
            byte[] rcvByte = { 0xff, 0xff, 0xff, 0xff };
            ByteArrayUtil.SetIntToByteArray(rcvByte, 1, 2, 0x1234);
            // The 0xff bytes on both sides check that the write stays inside indexes 1..2.
            Assert.Equal(new byte[] { 0xff, 0x12, 0x34, 0xff }, rcvByte);
        }

        [Fact]
        public void GetHexStrJoinsLowercaseBytesWithDashes()
        {
            byte[] rcvByte = { 0x00, 0x0a, 0xff, 0x00 };
            // Only indexes 1 and 2 are formatted, with two digits each, so 0x0a keeps its leading
            // zero.
            Assert.Equal("0a-ff", ByteArrayUtil.GetHexStrByByteArray(rcvByte, 1, 2));
        }

        [Fact]
        public void GetByteByHexStrKeepsTheLowEightBits()
        {
            Assert.Equal(0x0a, ByteArrayUtil.GetByteByHexStr("0a"));
            // "1ff" is 0x1ff, and only its low eight bits, 0xff, are kept.
            Assert.Equal(0xff, ByteArrayUtil.GetByteByHexStr("1ff"));
        }

        [Fact]
        public void BitCallsRejectNegativeIndexAndBitOverSeven()
        {
            byte[] tmpByte = new byte[2];
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetBitByByteArray(tmpByte, -1, 0));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetBitByByteArray(tmpByte, 0, 8));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.SetBitToByteArray(tmpByte, 0, 8, true));
            // Index 2 is one past the end of a two-byte array.
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetBitByByteArray(tmpByte, 2, 0));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.SetBitToByteArray(tmpByte, 2, 0, true));
        }

        [Fact]
        public void RangeCallsRejectNegativeStartReversedRangeAndOverWidth()
        {
            byte[] tmpByte = new byte[8];
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetIntByByteArray(tmpByte, -1, 0));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetIntByByteArray(tmpByte, 2, 1));
            // The range 0..5 spans six bytes, more than an int's four.
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetIntByByteArray(tmpByte, 0, 5));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.SetIntToByteArray(tmpByte, 0, 5, 1));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetHexStrByByteArray(tmpByte, 2, 1));
        }

        [Fact]
        public void RangeCallsRejectFiveBytesAndAnEndPastTheArray()
        {
            byte[] tmpByte = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 };
            // The range 0..4 is five bytes, one over the limit even though the array holds them.
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetIntByByteArray(tmpByte, 0, 4));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.SetIntToByteArray(tmpByte, 0, 4, 1));
            // End 6 is past index 5, the last index of this six-byte array.
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetIntByByteArray(tmpByte, 4, 6));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.SetIntToByteArray(tmpByte, 4, 6, 1));
            Assert.Throws<OverflowException>(() => ByteArrayUtil.GetHexStrByByteArray(tmpByte, 4, 6));
            // The rejected Set calls must leave the array unchanged.
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 }, tmpByte);
        }

        [Fact]
        public void GetByteByHexStrGivesZeroForTextThatIsNotHex()
        {
            // Text that is not hex gives 0 rather than an exception.
            Assert.Equal(0, ByteArrayUtil.GetByteByHexStr("zz"));
        }
    }
}
