using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the player's settings: the music and sound effect mute flags, saved encrypted to one
/// file under Application.persistentDataPath. IsFromInfoTutorial lives only in memory.
/// </summary>
public class DataManager : MonoBehaviour, ISaveTool, ILoadTool
{
    private const string SAVE_FILE_NAME = "savedata.dat";
    // "IMSV": marks a record written by this class.
    private const int SAVE_MAGIC = 0x56534D49;
    private const int SAVE_VERSION = 1;
    // EncryptionLib needs at least 16 bytes, so the record is padded to this size.
    private const int RECORD_SIZE = 16;
    // Magic and version (4 bytes each) and the two flags (1 byte each).
    private const int RECORD_DATA_SIZE = 10;

    private string m_filePath;
    private bool m_isBGMMuted;
    private bool m_isSFXMuted;
    private bool m_isFromInfoTutorial;

    private static DataManager s_instance = null;
    public static DataManager Instance
    {
        get
        {
            return s_instance;
        }
    }

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Sets the defaults (nothing muted) and the save file path; Load then reads the file if any.
    /// </summary>
    public void Initialize()
    {
        m_filePath = Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
        m_isBGMMuted = false;
        m_isSFXMuted = false;
        m_isFromInfoTutorial = false;
    }

    /// <summary>
    /// With no file yet the defaults stay.
    /// </summary>
    public void Load()
    {
        if (!File.Exists(m_filePath))
        {
            return;
        }

        using (BinaryReader reader = new BinaryReader(File.OpenRead(m_filePath)))
        {
            EncryptedRead(reader);
        }
    }

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(m_filePath));
        using (BinaryWriter writer = new BinaryWriter(File.Create(m_filePath)))
        {
            EncryptedWrite(writer);
        }
    }

    public void Write(BinaryWriter writer)
    {
        writer.Write(SAVE_MAGIC);
        writer.Write(SAVE_VERSION);
        writer.Write(m_isBGMMuted);
        writer.Write(m_isSFXMuted);
        writer.Write(new byte[RECORD_SIZE - RECORD_DATA_SIZE]);
    }

    /// <summary>
    /// Writes the record's length and its encrypted bytes.
    /// </summary>
    public void EncryptedWrite(BinaryWriter writer)
    {
        MemoryStream stream = new MemoryStream();
        Write(new BinaryWriter(stream));
        byte[] data = EncryptionLib.EncryptSaveData(stream.ToArray());
        writer.Write(data.Length);
        writer.Write(data);
    }

    /// <summary>
    /// A record without the magic number leaves the current values.
    /// </summary>
    public void Read(BinaryReader reader)
    {
        if (reader.ReadInt32() != SAVE_MAGIC)
        {
            return;
        }
        reader.ReadInt32();
        m_isBGMMuted = reader.ReadBoolean();
        m_isSFXMuted = reader.ReadBoolean();
    }

    public void EncryptedRead(BinaryReader reader)
    {
        int length = reader.ReadInt32();
        byte[] data = EncryptionLib.DecryptSaveData(reader.ReadBytes(length));
        Read(new BinaryReader(new MemoryStream(data)));
    }

    public bool IsBGMMuted
    {
        get { return m_isBGMMuted; }
        set { m_isBGMMuted = value; }
    }

    public bool IsSFXMuted
    {
        get { return m_isSFXMuted; }
        set { m_isSFXMuted = value; }
    }

    /// <summary>
    /// Set by whoever opens an info tutorial, so the tutorial returns to the title.
    /// </summary>
    public bool IsFromInfoTutorial
    {
        get { return m_isFromInfoTutorial; }
        set { m_isFromInfoTutorial = value; }
    }
}
