/*
 * Holds the eight output channels' names and plot colours in two public arrays. Each entry is also
 * exposed as a numbered property, so a binding can name a single channel; each property reads its
 * array on every get.
 */
using System.Windows.Media;

/// <summary>The output channels' names and plot colours.</summary>
public sealed class ChannelLabels
{
    /// <summary>
    /// Both arrays need at least eight entries, because the numbered properties read indexes 0 to
    /// 7. Replacing an entry changes what its property returns on the next read.
    /// </summary>
    public string[] ChannelName = { "CH1", "CH2", "CH3", "CH4", "CH5", "CH6", "CH7", "CH8" };

    public Color[] ChannelColor = { Colors.Red, Colors.Orange, Colors.Gold, Colors.LimeGreen, Colors.DeepSkyBlue, Colors.Blue, Colors.Violet, Colors.White };

    /// <summary>
    /// Property n reads index n - 1, so Mixer_2_Output_Label_1 returns ChannelName[0], "CH1".
    /// </summary>
    public string Mixer_2_Output_Label_1 => ChannelName[0];
    public string Mixer_2_Output_Label_2 => ChannelName[1];
    public string Mixer_2_Output_Label_3 => ChannelName[2];
    public string Mixer_2_Output_Label_4 => ChannelName[3];
    public string Mixer_2_Output_Label_5 => ChannelName[4];
    public string Mixer_2_Output_Label_6 => ChannelName[5];
    public string Mixer_2_Output_Label_7 => ChannelName[6];
    public string Mixer_2_Output_Label_8 => ChannelName[7];

    public Color Mixer_2_Output_Color_1 => ChannelColor[0];
    public Color Mixer_2_Output_Color_2 => ChannelColor[1];
    public Color Mixer_2_Output_Color_3 => ChannelColor[2];
    public Color Mixer_2_Output_Color_4 => ChannelColor[3];
    public Color Mixer_2_Output_Color_5 => ChannelColor[4];
    public Color Mixer_2_Output_Color_6 => ChannelColor[5];
    public Color Mixer_2_Output_Color_7 => ChannelColor[6];
    public Color Mixer_2_Output_Color_8 => ChannelColor[7];
}
