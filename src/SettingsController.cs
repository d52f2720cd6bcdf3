/*
 * Settings window that loads control type, look sensitivity, invert-look and sound state into the
 * UI on Start, then writes each change straight back. Control, sensitivity and invert changes are
 * saved through PlayerInformation at once; sound only sets the mute flag. A restore button asks
 * Unibiller to restore purchases.
 */
using UnityEngine;

public class SettingsController : Window
{
    public tk2dUIToggleButtonGroup ControllType;
    public tk2dUIScrollbar Sensitivity;
    public tk2dUIToggleButton Invert;
    public tk2dUIToggleButton Sound;
    public tk2dUIItem purchaseRestore;

    private void Start()
    {
        this.ControllType.SelectedIndex = PlayerInformation.SharedInformation.ControlType;
        // Maps sensitivity 1..3 onto the scrollbar's 0..1; for example 2 becomes 0.5. The OnScroll
        // handler below applies the inverse.
        this.Sensitivity.Value = (PlayerInformation.SharedInformation.LookSens - 1f) / 2f;
        this.Invert.IsOn = PlayerInformation.SharedInformation.InvertLook;
        this.Sound.IsOn = !SoundManager.IsMute;

        this.purchaseRestore.OnClick += () =>
        {
            // Restore is skipped silently when Unibiller has not finished initialising.
            if (Unibiller.Initialised)
            {
                Unibiller.restoreTransactions();
            }
        };

        ControllType.OnChange += (group) =>
        {
            PlayerInformation.SharedInformation.ControlType = group.SelectedIndex;
            PlayerInformation.SharedInformation.Save(true);
        };

        Sensitivity.OnScroll += (scrollbar) =>
        {
            PlayerInformation.SharedInformation.LookSens = (scrollbar.Value * 2f + 1f);
            PlayerInformation.SharedInformation.Save(true);
        };

        Invert.OnToggle += (button) =>
        {
            PlayerInformation.SharedInformation.InvertLook = button.IsOn;
            PlayerInformation.SharedInformation.Save(true);
        };

        Sound.OnToggle += (button) =>
        {
            SoundManager.IsMute = !button.IsOn;
        };
    }
}
