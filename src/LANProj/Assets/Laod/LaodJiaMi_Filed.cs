/*
 * Reads a whole file into memory and XORs each byte in place against a repeating key. Running
 * packXor again over the result gives back the original bytes.
 */
using System.IO;

public class LaodJiaMiFiled
{
    static string password = "YOUR_XOR_KEY";
    public static byte[] JiaMiFiled(string path)
    {
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        byte[] data = new byte[fileStream.Length];

        fileStream.Read(data, 0, (int)fileStream.Length);

        packXor(data, data.Length);

        fileStream.Close();

        return data;
    }

    public static void packXor(byte[] _data, int _len)
    {
        int n = _len;
        int j = 0;
        for (int i = 0; i < n; i++)
        {
            // The key index wraps to zero after the last key character, and each character is cast
            // to its low byte before the XOR.
            if (j >= password.Length)
            {
                j = 0;
            }
            _data[i] ^= (byte)password[j++];
        }
    }
}
