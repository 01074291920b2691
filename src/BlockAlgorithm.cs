// A block cipher: one block at a time, set up for encryption or decryption with its parameters.
internal interface BlockAlgorithm
{
    string AlgorithmName { get; }

    bool IsPartialBlockOkay { get; }

    void Initialize(bool forEncryption, ByteSourceBase parameters);

    int GetBlockSize();

    int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff);

    void Reset();
}
