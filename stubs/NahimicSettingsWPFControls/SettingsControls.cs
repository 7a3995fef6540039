// Stand-in: the settings library's WPF controls, which can't be had here. Each is the plain WPF
// control it stands for, with no link to the settings service.
using System.Windows.Controls;

namespace NahimicSettingsWPFControls
{
    /// <summary>An effect's on/off switch.</summary>
    public class NahimicSettingsOnOff : CheckBox { }

    /// <summary>The choice of the current profile.</summary>
    public class ProfileComboBox : ComboBox { }

    /// <summary>Deletes the current profile.</summary>
    public class ProfileDeleteButton : Button { }

    /// <summary>Resets the current profile.</summary>
    public class ProfileResetButton : Button { }

    /// <summary>The choice of an equalizer preset.</summary>
    public class EQPresetComboBox : ComboBox { }

    /// <summary>An effect's level.</summary>
    public class NahimicSettingsSlider : Slider { }

    /// <summary>The choice of a reverb preset.</summary>
    public class NahimicSettingsReverbComboBox : ComboBox { }
}
