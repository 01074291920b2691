using System.Windows.Media;

/// <summary>The output channels' names and plot colours.</summary>
public sealed class ChannelLabels : ObservableBase
{
    public string[] ChannelName = { "CH1", "CH2", "CH3", "CH4", "CH5", "CH6", "CH7", "CH8" };

    public Color[] ChannelColor = { Colors.Red, Colors.Orange, Colors.Gold, Colors.LimeGreen, Colors.DeepSkyBlue, Colors.Blue, Colors.Violet, Colors.White };

    private void SetName(int ch, string name)
    {
        ChannelName[ch] = name ?? string.Empty;
        RaisePropertyChanged("Mixer_2_Output_Label_" + (ch + 1));
    }

    private void SetColor(int ch, Color color)
    {
        ChannelColor[ch] = color;
        RaisePropertyChanged("Mixer_2_Output_Color_" + (ch + 1));
    }

    public string Mixer_2_Output_Label_1 { get { return ChannelName[0]; } set { SetName(0, value); } }
    public string Mixer_2_Output_Label_2 { get { return ChannelName[1]; } set { SetName(1, value); } }
    public string Mixer_2_Output_Label_3 { get { return ChannelName[2]; } set { SetName(2, value); } }
    public string Mixer_2_Output_Label_4 { get { return ChannelName[3]; } set { SetName(3, value); } }
    public string Mixer_2_Output_Label_5 { get { return ChannelName[4]; } set { SetName(4, value); } }
    public string Mixer_2_Output_Label_6 { get { return ChannelName[5]; } set { SetName(5, value); } }
    public string Mixer_2_Output_Label_7 { get { return ChannelName[6]; } set { SetName(6, value); } }
    public string Mixer_2_Output_Label_8 { get { return ChannelName[7]; } set { SetName(7, value); } }

    public Color Mixer_2_Output_Color_1 { get { return ChannelColor[0]; } set { SetColor(0, value); } }
    public Color Mixer_2_Output_Color_2 { get { return ChannelColor[1]; } set { SetColor(1, value); } }
    public Color Mixer_2_Output_Color_3 { get { return ChannelColor[2]; } set { SetColor(2, value); } }
    public Color Mixer_2_Output_Color_4 { get { return ChannelColor[3]; } set { SetColor(3, value); } }
    public Color Mixer_2_Output_Color_5 { get { return ChannelColor[4]; } set { SetColor(4, value); } }
    public Color Mixer_2_Output_Color_6 { get { return ChannelColor[5]; } set { SetColor(5, value); } }
    public Color Mixer_2_Output_Color_7 { get { return ChannelColor[6]; } set { SetColor(6, value); } }
    public Color Mixer_2_Output_Color_8 { get { return ChannelColor[7]; } set { SetColor(7, value); } }
}
