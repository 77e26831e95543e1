/*
 * Encrypts and decrypts save-data bytes by handling them as one bit array. Three 64-bit keys come
 * from the two string fields and the device identifier, and ExpandKey stretches each one to the
 * data's bit length or to half of it. EncryptSaveData XORs with rKey, splits the bits into halves,
 * runs a 16-round Feistel loop, then XORs with fKey. DecryptSaveData runs the same stages with the
 * two outer XORs swapped. ToByteArray turns the bits back into bytes in the same bit order the
 * BitArray byte constructor reads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
//Add Encryption Library
public class EncryptionLib
{

    /// <summary>
    /// Characters of APP_KEY and RANDOM_KEY are folded into PrimaryKey and RandomKey, so changing
    /// either string changes the keys used for every save.
    /// </summary>
    private static readonly string APP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    private static readonly string RANDOM_KEY = "YOUR_SAVE_DATA_KEY";

    //---General Encryption Functions ---
    private static System.Collections.BitArray RoundFunction(System.Collections.BitArray msg, System.Collections.BitArray key)
    {
        // notKey is cloned before the XOR below overwrites key, so notKey ^ key is all ones and
        // the result is the complement of msg: 1010 gives 0101 whatever key holds.
        System.Collections.BitArray notKey = ((System.Collections.BitArray)key.Clone()).Not();
        return XOR(notKey, XOR(key, msg));
    }
    private static System.Collections.BitArray XOR(System.Collections.BitArray a, System.Collections.BitArray b)
    {

        // BitArray.Xor writes the result into a and returns that same instance, so the caller's
        // first argument is overwritten; it throws when the lengths differ.
        return a.Xor(b);
    }
    private static System.Collections.BitArray ExpandKey(System.Collections.BitArray key, int length)
    {

        int keyLength = key.Count;
        Debug.Log("Key Count = " + key.Count);
        // Shorter targets truncate the passed key in place: for 10 data bytes, sKey needs 40 bits
        // and gets the first 40 of 64.
        if (length < keyLength)
        {
            key.Length = length;
            return key;
        }
        System.Collections.BitArray tempKey = (System.Collections.BitArray)key.Clone();

        // Each pass flips tempKey before appending it, so the blocks alternate key, ~key, key;
        // with a 64-bit key and length 150, one pass reaches 128 bits and leaves 22.
        while ((length - key.Count) >= keyLength)
        {
            tempKey.Not();
            key = Append(key, tempKey);
        }
        Debug.Log(length - key.Count);
        // The remainder is copied from the start of tempKey, the last block appended, or key
        // itself if no pass ran; in the example that is the first 22 bits of ~key.
        System.Collections.BitArray appendKey = new System.Collections.BitArray((length - key.Count));


        for (int i = 0; i < appendKey.Count; i++)
        {
            appendKey.Set(i, tempKey.Get(i));
        }
        return Append(key, appendKey);
    }
    private static System.Collections.BitArray Feistel(System.Collections.BitArray leftComp, System.Collections.BitArray rightComp, System.Collections.BitArray key)
    {

        // Each round sets the new right half to left XOR RoundFunction(right) and the new left
        // half to the old right, which temp holds; both halves and key must have the same length.
        for (int round = 0; round < 16; round++)
        {
            System.Collections.BitArray temp = (System.Collections.BitArray)rightComp.Clone();
            rightComp = XOR(leftComp, RoundFunction(rightComp, key));
            leftComp = (System.Collections.BitArray)temp.Clone();
        }

        // The left half comes first, so the result is twice the half length.
        return Append(leftComp, rightComp);

    }

    private static System.Collections.BitArray ReverseFeistel(System.Collections.BitArray leftComp, System.Collections.BitArray rightComp, System.Collections.BitArray key)
    {

        // Same round step as Feistel, with no change.
        for (int round = 0; round < 16; round++)
        {
            System.Collections.BitArray temp = (System.Collections.BitArray)rightComp.Clone();
            rightComp = XOR(leftComp, RoundFunction(rightComp, key));
            leftComp = (System.Collections.BitArray)temp.Clone();
        }

        return Append(leftComp, rightComp);

    }

    public static System.Collections.BitArray Prepend(System.Collections.BitArray current, System.Collections.BitArray before)
    {

        // Builds a new array from before's bits followed by current's; neither input is changed.
        var bools = new bool[current.Count + before.Count];
        before.CopyTo(bools, 0);
        current.CopyTo(bools, before.Count);

        return new System.Collections.BitArray(bools);
    }
    public static System.Collections.BitArray Append(System.Collections.BitArray current, System.Collections.BitArray after)
    {

        // Same as Prepend with the order reversed: 101 appended with 11 gives 10111.
        var bools = new bool[current.Count + after.Count];
        current.CopyTo(bools, 0);
        after.CopyTo(bools, current.Count);

        return new System.Collections.BitArray(bools);
    }



    // This method creates a byte array and copies the bits.
    public static byte[] ToByteArray(System.Collections.BitArray bits)
    {

        // The byte count rounds up, so 12 bits give 2 bytes, and the top four bits of the second
        // byte stay zero.
        int ByteLength = bits.Count / 8;

        if ((bits.Count % 8) != 0)
            ByteLength++;

        byte[] bytes = new byte[ByteLength];

        int byteIndex = 0, bitIndex = 0;


        for (int i = 0; i < bits.Count; i++)
        {

            // Bit i goes to byte i/8 at position i%8, lowest bit first; bits 1,0,1 give the byte
            // 5.
            if (bits[i])
                bytes[byteIndex] |= (byte)(1 << ((0) + bitIndex));

            bitIndex++;
            if (bitIndex == 8)
            {
                bitIndex = 0;
                byteIndex++;
            }
        }

        return bytes;
    }

    //---Custom Encryption/Decryption Methods for final product---
    public static byte[] EncryptSaveData(byte[] byteArray)
    {
        // A null input gives null, and no keys are built.
        if (byteArray == null)
        {

            return null;
        }
        string deviceID = SystemInfo.deviceUniqueIdentifier;

        ulong PrimaryKey = 0;
        ulong SecondaryKey = 0;
        ulong RandomKey = 0;

        // Each character code is weighted by 2 to the power of its index and summed; for "AB" that
        // is 65*1 + 66*2 = 197.
        for (int i = 0; i < APP_KEY.Length; i++)
        {
            PrimaryKey += ((ulong)APP_KEY[i] * (ulong)Mathf.Pow(2, i));
        }

        // SecondaryKey is built from the device identifier only when the identifier does not parse
        // as an unsigned 64-bit number; otherwise it stays 0.
        try
        {
            Convert.ToUInt64(deviceID);
        }
        catch (Exception e)
        {
            Debug.Log("exception caught " + e);
            for (int i = 0; i < deviceID.Length; i++)
            {
                SecondaryKey += ((ulong)deviceID[i] * (ulong)Mathf.Pow(2, i));
            }
        }
        Debug.Log("key 3");

        for (int i = 0; i < RANDOM_KEY.Length; i++)
        {
            Debug.Log("i = " + i);
            RandomKey += ((ulong)RANDOM_KEY[i] * (ulong)Mathf.Pow(2, i));
        }
        Debug.Log("Key 4");
        byte[] binKey = BitConverter.GetBytes(PrimaryKey);
        byte[] binKeyExt = BitConverter.GetBytes(SecondaryKey);
        byte[] rndKey = BitConverter.GetBytes(RandomKey);
        Debug.Log("key 5");



        System.Collections.BitArray bitData = new System.Collections.BitArray(byteArray);
        // The bit count is a multiple of 8, so the halves split it exactly: 10 bytes give 80 bits
        // and two halves of 40.
        int halfLength = bitData.Count / 2;
        Debug.Log(bitData.Count);

        Debug.Log("key 6");

        // fKey and rKey cover every bit for the outer XORs, while sKey covers half because
        // RoundFunction pairs it with one half.
        System.Collections.BitArray fKey = ExpandKey(new System.Collections.BitArray(binKey), bitData.Count);
        Debug.Log("key 6 1");
        System.Collections.BitArray sKey = ExpandKey(new System.Collections.BitArray(binKeyExt), halfLength);
        Debug.Log("key 6 2");
        System.Collections.BitArray rKey = ExpandKey(new System.Collections.BitArray(rndKey), bitData.Count);
        Debug.Log("key 6 3");
        System.Collections.BitArray temp = new System.Collections.BitArray(halfLength);
        System.Collections.BitArray rest = new System.Collections.BitArray(halfLength);
        Debug.Log("key 7");


        bitData = XOR(bitData, rKey);
        Debug.Log("key 8");

        // temp gets the first half and rest the second, and rest is passed as the left half, so
        // the halves enter Feistel swapped.
        for (int i = 0; i < halfLength; i++)
        {
            temp.Set(i, bitData.Get(i));
            rest.Set(i, bitData.Get(halfLength + i));
        }
        Debug.Log("before binkey");
        bitData = XOR(fKey, Feistel(rest, temp, sKey));
        Debug.Log("prereturn");
        return ToByteArray(bitData);
    }

    public static byte[] DecryptSaveData(byte[] byteArray)
    {
        string deviceID = SystemInfo.deviceUniqueIdentifier;
        if (byteArray == null)
        {

            return null;
        }
        ulong PrimaryKey = 0;
        ulong SecondaryKey = 0;
        ulong RandomKey = 0;


        for (int i = 0; i < APP_KEY.Length; i++)
        {
            PrimaryKey += ((ulong)APP_KEY[i] * (ulong)Mathf.Pow(2, i));
        }

        try
        {
            Convert.ToUInt64(deviceID);
        }
        catch (Exception)
        {
            for (int i = 0; i < deviceID.Length; i++)
            {
                SecondaryKey += ((ulong)deviceID[i] * (ulong)Mathf.Pow(2, i));
            }
        }

        for (int i = 0; i < RANDOM_KEY.Length; i++)
        {
            RandomKey += ((ulong)RANDOM_KEY[i] * (ulong)Mathf.Pow(2, i));
        }


        byte[] binKey = BitConverter.GetBytes(PrimaryKey);
        byte[] binKeyExt = BitConverter.GetBytes(SecondaryKey);
        byte[] rndKey = BitConverter.GetBytes(RandomKey);
        System.Collections.BitArray bitData = new System.Collections.BitArray(byteArray);
        int halfLength = bitData.Count / 2;

        System.Collections.BitArray fKey = ExpandKey(new System.Collections.BitArray(binKey), bitData.Count);
        System.Collections.BitArray sKey = ExpandKey(new System.Collections.BitArray(binKeyExt), halfLength);
        System.Collections.BitArray rKey = ExpandKey(new System.Collections.BitArray(rndKey), bitData.Count);
        System.Collections.BitArray temp = new System.Collections.BitArray(halfLength);
        System.Collections.BitArray rest = new System.Collections.BitArray(halfLength);


        // fKey comes off first because encryption applies it last.
        bitData = XOR(bitData, fKey);

        for (int i = 0; i < halfLength; i++)
        {
            temp.Set(i, bitData.Get(i));
            rest.Set(i, bitData.Get(halfLength + i));
        }
        // rKey is XORed last here, while encryption applies it first.
        bitData = XOR(rKey, ReverseFeistel(rest, temp, sKey));

        return ToByteArray(bitData);
    }

    public static void PadBitString(ref string bitString, int length)
    {
        // Adds '0' at the front until the length is reached: "101" with 5 becomes "00101", and
        // longer strings stay as they are.
        while (bitString.Length < length)
        {
            bitString = "0" + bitString;
        }
    }
}
