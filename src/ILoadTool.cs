/*
 * Contract for objects that read their state from a binary stream, either plain or encrypted.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

public interface ILoadTool {
    void Read(BinaryReader reader);
    void EncryptedRead(BinaryReader reader);
}
