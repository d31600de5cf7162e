/*
 * Drives one button that cycles audio through three states: music and sound on, sound only, and
 * all off. Each state shows its own icon and sets the terms of two localized labels. Awake finds
 * the child widgets, and Start maps the saved settings to an initial state. Each click then writes
 * the next state to SoundModel and refreshes the visuals through SetNewStatus.
 */
using Assets.Scripts.Data;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Utils
{
    [RequireComponent(typeof(Button))]
    public class SoundButtonController : MonoBehaviour
    {
        public Sprite MusicSoundOnSprite;
        public Sprite MusicSoundOffSprite;
        public Sprite SoundOnSprite;
        public I2Utils.I2TermSelector MusicOnTerm;
        public I2Utils.I2TermSelector MusicOffTerm;
        public I2Utils.I2TermSelector SoundOnTerm;
        public I2Utils.I2TermSelector SoundOffTerm;

        private Button _soundButton;
        private Image _soundButtonIcon;
        private Localize _soundLocalize;
        private Localize _musicLocalize;

        /// <summary>
        /// Music on with sound off has no state of its own, so Start shows that combination as
        /// MusicSoundOff.
        /// </summary>
        private enum SoundStatus
        {
            MusicSoundOn,
            SoundOn,
            MusicSoundOff
        }
        private SoundStatus _buttonStatus;
        private void Awake()
        {
            _soundButton = GetComponent<Button>();
            // The button must have children named icon, TextSound and TextMusic, or these lookups
            // fail in Awake.
            _soundButtonIcon = _soundButton.transform.Find("icon").GetComponent<Image>();
            _soundLocalize = _soundButton.transform.Find("TextSound").GetComponent<Localize>();
            _musicLocalize = _soundButton.transform.Find("TextMusic").GetComponent<Localize>();
        }

        private void OnEnable()
        {
            // The listener is added here and removed in OnDisable, so re-enabling the object never
            // registers it twice.
            _soundButton.onClick.AddListener(SwitchSoundStatus);
        }

        private void OnDisable()
        {
            _soundButton.onClick.RemoveListener(SwitchSoundStatus);
        }
        void Start()
        {
            if (GlobalData.ApplicationData.MusicEnabled && GlobalData.ApplicationData.SoundEnabled)
            {
                SetNewStatus(SoundStatus.MusicSoundOn);
            }
            else if (GlobalData.ApplicationData.SoundEnabled)
            {
                SetNewStatus(SoundStatus.SoundOn);
            }
            else
            {
                SetNewStatus(_buttonStatus = SoundStatus.MusicSoundOff);
            }
        }

        /// <summary>
        /// Each click moves to the next state: MusicSoundOn, then SoundOn, then MusicSoundOff, then
        /// back to MusicSoundOn.
        /// </summary>
        private void SwitchSoundStatus()
        {
            switch (_buttonStatus)
            {
                case SoundStatus.MusicSoundOn:
                    SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
                    SoundModel.Instance.SetIsMusicEnabled(false);
                    SetNewStatus(SoundStatus.SoundOn);
                    break;
                case SoundStatus.SoundOn:
                    // Unlike the other two cases, this one plays no click sound, since it is the
                    // step that turns sound off.
                    SoundModel.Instance.SetIsSoundEnabled(false);
                    SetNewStatus(SoundStatus.MusicSoundOff);
                    break;
                case SoundStatus.MusicSoundOff:
                    SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
                    SoundModel.Instance.SetIsMusicEnabled(true);
                    SoundModel.Instance.SetIsSoundEnabled(true);
                    SetNewStatus(SoundStatus.MusicSoundOn);
                    break;
            }
        }
        /// <summary>
        /// Only SoundStatus is stored here; the audio settings themselves are changed by
        /// SwitchSoundStatus before it calls this method.
        /// </summary>
        private void SetNewStatus(SoundStatus newStatus)
        {
            _buttonStatus = newStatus;

            if (newStatus == SoundStatus.SoundOn)
            {
                _soundButtonIcon.sprite = SoundOnSprite;
                _soundLocalize.Term = SoundOnTerm.Term;
                _musicLocalize.Term = MusicOffTerm.Term;
            }
            else if (newStatus == SoundStatus.MusicSoundOff)
            {
                _soundButtonIcon.sprite = MusicSoundOffSprite;
                _soundLocalize.Term = SoundOffTerm.Term;
                _musicLocalize.Term = MusicOffTerm.Term;
            }
            else
            {
                _soundButtonIcon.sprite = MusicSoundOnSprite;
                _soundLocalize.Term = SoundOnTerm.Term;
                _musicLocalize.Term = MusicOnTerm.Term;
            }
        }
    }
}
