/// <summary>
///Current data amount <para/>
///300 arrays
/// </summary>
public class EncryptionArray1
{
    public const int GenerateCount = 300;
    public const int EncryptDataLen = 16;
    public const int GenArrFeatureID = 1;
    /// <summary>
    /// Indexed [row, slot] with 300 rows and 2 slots, each cell its own 16-byte array.
    /// </summary>
    public byte[,][] encryptionArray;

    public EncryptionArray1()
    {
        byte[,][] encryption = new byte[GenerateCount, 2][];

        // Cells start null, so each is allocated here; bytes stay zero.
        for (int i = 0; i < GenerateCount; i++)
        {
            encryption[i, 0] = new byte[EncryptDataLen];
            encryption[i, 1] = new byte[EncryptDataLen];
        }

        encryptionArray = encryption;
    }
}
