/*
 * Sets the music and sound-effect buttons to on or off sprites from the saved settings. Their
 * clicks flip the saved setting, refresh the sprite and make AudioController re-apply the mute
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanelController : MonoBehaviour
{

    public Sprite OnImage;
    public Sprite OffImage;

    public Button MusicButton;
    public Button SFXButton;

    public bool MusicButtonState;
    public bool SFXButtonState;

    void Start()
    {
        InitializePanel();
    }

    void Update()
    {

    }

    void InitializePanel()
    {
        MusicButtonState = SaveGameController.instance.GetMusicSwitchStatus();
        SFXButtonState = SaveGameController.instance.GetSFXSwitchStatus();

        MusicButton.GetComponent<Image>().sprite = MusicButtonState ? OnImage : OffImage;
        SFXButton.GetComponent<Image>().sprite = SFXButtonState ? OnImage : OffImage;


        // Each call adds another listener, so the panel relies on InitializePanel running only
        // from Start.
        MusicButton.onClick.AddListener(MusicOnOffClicked);
        SFXButton.onClick.AddListener(SFXOnOffClicked);
    }

    private void MusicOnOffClicked()
    {
        SaveGameController.instance.SwitchMusicStatus();
        // Re-reads the saved value rather than inverting the local flag, so the sprite always
        // matches what SaveGameController stored.
        MusicButtonState = SaveGameController.instance.GetMusicSwitchStatus();
        MusicButton.GetComponent<Image>().sprite = MusicButtonState ? OnImage : OffImage;
        AudioController.instance.CheckMusicMuted();
    }

    private void SFXOnOffClicked()
    {
        SaveGameController.instance.SwitchSFXStatus();
        SFXButtonState = SaveGameController.instance.GetSFXSwitchStatus();
        SFXButton.GetComponent<Image>().sprite = SFXButtonState ? OnImage : OffImage;
        AudioController.instance.CheckSfxMuted();
    }       



    
}
