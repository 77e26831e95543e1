/*
 * Contract for objects that write their state to a binary stream, either plain or encrypted.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

public interface ISaveTool {
    void Write(BinaryWriter writer);
    void EncryptedWrite(BinaryWriter writer);
}
