/*
 * Reads the arguments into a byte array and prints reads over it. It then changes the array in
 * place twice, so each later dump also shows the earlier writes.
 */
using System;
using TcpServerTester;

// Turns each hex argument into a byte and shows the ByteArrayUtil calls on them.
class Program
{
    static public void Main(string[] args)
    {
        // Without this check, iCloseNum and iLastNum would both be -1.
        if (args.Length == 0) {
            Console.WriteLine("usage: dotnet run --project example -- <hex byte> [<hex byte> ...]");
            return;
        }

        byte[] bytes = new byte[args.Length];
        for (int idx = 0; idx < args.Length; ++idx) {
            bytes[idx] = ByteArrayUtil.GetByteByHexStr(args[idx]);
        }
        // Caps the int range at four bytes, with the end index inclusive: six arguments give the
        // range 0..3, and two give 0..1.
        int iCloseNum = Math.Min(bytes.Length, 4) - 1;
        int iLastNum = bytes.Length - 1;

        Console.WriteLine(ByteArrayUtil.GetHexStrByByteArray(bytes, 0, iLastNum));
        Console.WriteLine("bit 0 of byte 0: " + ByteArrayUtil.GetBitByByteArray(bytes, 0, 0));
        int iValue = ByteArrayUtil.GetIntByByteArray(bytes, 0, iCloseNum);
        Console.WriteLine("bytes 0.." + iCloseNum + " as an int: " + iValue);

        ByteArrayUtil.SetIntToByteArray(bytes, 0, iCloseNum, iValue + 1);
        Console.WriteLine("that int plus 1 written back: " + ByteArrayUtil.GetHexStrByByteArray(bytes, 0, iLastNum));
        ByteArrayUtil.SetBitToByteArray(bytes, iLastNum, 7, true);
        Console.WriteLine("bit 7 of the last byte set: " + ByteArrayUtil.GetHexStrByByteArray(bytes, 0, iLastNum));
    }
}
