/// <summary>What the signal generator plays (the byte of the A5 A5 30 frame).</summary>
public enum SignalMode : byte
{
    Gen_Off,
    Gen_On,
    Gen_Sine,
    Gen_Sweep
}
