/*
 * Settings panel that shows SaveGameController's music, SFX and vibration flags on three buttons
 * using OnImage or OffImage. Start reads the saved flags, sets the sprites and attaches the click
 * listeners. Each click toggles the saved flag, reads it back and updates the sprite, and the
 * music click also tells MenuSoundPlayer to mute or unmute. The Ok button hides the panel and
 * gives control back to ShipSelectionController.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanelController : MonoBehaviour
{
    public Button MusicButton;
    public Button SFXButton;
    public Button VibrationButton;
    
    public Sprite OnImage;
    public Sprite OffImage;

    public bool MusicButtonState;
    public bool SFXButtonState;
    public bool VibrationButtonState;

    public Button OkButton;

    public ShipSelectionController ShipSelectionController;
    // Start is called before the first frame update
    void Start()
    {
        InitializePanel();
        
        
    }

    void InitializePanel()
    {
        // Music is read first, and its getter seeds first-run defaults, so the SFX and vibration
        // reads that follow see 1 on a fresh install.
        MusicButtonState = SaveGameController.instance.GetMusicSwitchStatus();
        SFXButtonState = SaveGameController.instance.GetSFXSwitchStatus();
        VibrationButtonState = SaveGameController.instance.GetVibrationSwitchStatus();

        MusicButton.GetComponent<Image>().sprite = (MusicButtonState) ? OnImage : OffImage;
        SFXButton.GetComponent<Image>().sprite = (SFXButtonState) ? OnImage : OffImage;
        VibrationButton.GetComponent<Image>().sprite = (VibrationButtonState) ? OnImage : OffImage;

        // Listeners are added only in Start, so each one is attached once for the component's
        // lifetime, even if the panel is hidden and shown again.
        MusicButton.onClick.AddListener(MusicOnOffClicked);
        SFXButton.onClick.AddListener(SFXOnOffClicked);
        VibrationButton.onClick.AddListener(VibrationOnOffClicked);

        OkButton.onClick.AddListener(OkButtonClicked);
    }

    void MusicOnOffClicked()
    {
        Debug.Log("MUSIC ON OFF CLICKED");
        SaveGameController.instance.SwitchMusicStatus();
        // The state is read back from storage after the toggle instead of being flipped locally,
        // so the sprite always matches the saved value.
        MusicButtonState = SaveGameController.instance.GetMusicSwitchStatus();
        MusicButton.GetComponent<Image>().sprite = (MusicButtonState) ? OnImage : OffImage;

        MenuSoundPlayer.instance.MuteUnmuteMusic();
    }

    void SFXOnOffClicked()
    {
        SaveGameController.instance.SwitchSFXStatus();
        SFXButtonState = SaveGameController.instance.GetSFXSwitchStatus();
        SFXButton.GetComponent<Image>().sprite = (SFXButtonState) ? OnImage : OffImage;
    }

    void VibrationOnOffClicked()
    {
        SaveGameController.instance.SwitchVibrationStatus();
        VibrationButtonState = SaveGameController.instance.GetVibrationSwitchStatus();
        VibrationButton.GetComponent<Image>().sprite = (VibrationButtonState) ? OnImage : OffImage;
    }

    public void OkButtonClicked()
    {
        this.gameObject.SetActive(false);
        ShipSelectionController.PanelActive = false;
        ShipSelectionController.NextButton.SetActive(true);
    }

}
