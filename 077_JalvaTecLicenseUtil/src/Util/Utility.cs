/*
 * Static byte-array helpers that split an array into fixed-size chunks and merge chunks back in
 * order. They also deserialize an object from bytes with BinaryFormatter and compute a one-byte
 * additive checksum returned as a decimal string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace JalvaTec.License.Util.Util;

public static class Utility
{
    public static List<byte[]> SplitByteArray(byte[] source, int sizeBytes = 250000)
    {
        List<byte[]> list = new List<byte[]>(); // to store result chunks

        int index = 0;

        while (true) // looping to create each chunk
        {
            // Each pass takes the next sizeBytes bytes, so 600000 bytes with the default size give
            // chunks of 250000, 250000 and 100000. An empty source or a size of zero returns an
            // empty list.
            var result = source.Skip(index).Take(sizeBytes).ToArray(); // create and store chunk

            if (result.Length == 0)      // breaking loop if source exceeds
                break;

            byte[] buffer = new byte[result.Length];
            Buffer.BlockCopy(result, 0, buffer, 0, buffer.Length);

            list.Add(buffer);

            index += sizeBytes;              // re-initializing index value
        }

        return list;                    // return result
    }

    public static byte[] MergeByteArrays(List<byte[]> sequences)
    {
        // Sizes the result to the sum of the chunk lengths, then copies each chunk at the running
        // offset so their order is kept.
        var result = new byte[sequences.Sum(x => x.Length)];
        int offset = 0;
        foreach (var sequence in sequences)
        {
            Buffer.BlockCopy(sequence, 0, result, offset, sequence.Length);
            offset += sequence.Length;
        }

        return result;
    }

    public static object ByteArrayToObject(byte[] arrBytes)
    {
        MemoryStream memStream = new MemoryStream();
        BinaryFormatter binForm = new BinaryFormatter();
        memStream.Write(arrBytes, 0, arrBytes.Length);
        memStream.Seek(0, SeekOrigin.Begin);

        return binForm.Deserialize(memStream);
    }

    public static string CalculateChecksum(byte[] array)
    {
        var result = string.Empty;

        try
        {
            // Sums the bytes modulo 256, so 200 and 100 give 44. An empty array gives 0, and a
            // thrown exception, such as for a null array, leaves the empty string.
            result = array.Aggregate(
             (byte)0,
             (byte current, byte b) => (byte)((current + b) & 0xFF)
             ).ToString();
        }
        catch
        {
        }

        return result;
    }
}
