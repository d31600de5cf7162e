/*
 * Saves which tutorials and hints the player has seen, plus whether a new player in the collection
 * is waiting. Tutorials are marked by field name through TutorialCompleted or all at once through
 * SetAllTutorialsPlayed, and both save right away. NewPlayerInCollection instead raises
 * OnNewPlayerSignal and leaves saving to the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.Core.Saving;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Data
{
    [Serializable]
    public class HintsSO : ASaveObject
    {
        public bool AlbumTutorial1Played;
        public bool AlbumTutorial2Played;
        public bool AlbumTutorial3Played;
        public bool AlbumTutorial4Played;
        public bool AlbumTutorial5Played;
        public bool AlbumTutorial1Running;
        public bool Tutorial14Played;
        public bool BriefcaseUnlocked;
        public bool CardUpgradeBought;

        [SerializeField] private bool _newPlayerInCollection;

        private readonly Signal _onHintDissapearSignal = new Signal();
        private readonly Signal<bool> _onNewPlayerSignal = new Signal<bool>();

        public Signal OnHintDissapearSignal { get { return _onHintDissapearSignal; } }

        public Signal<bool> OnNewPlayerSignal { get { return _onNewPlayerSignal; } }

        public bool NewPlayerInCollection
        {
            get { return _newPlayerInCollection; }
            set
            {
                _newPlayerInCollection = value;
                _onNewPlayerSignal.Dispatch(value);
            }
        }

        public void TutorialCompleted(List<string> tutorials)
        {
            for (int i = 0; i < tutorials.Count; i++)
            {
                // Names are matched to public instance bool fields by reflection; a name that
                // matches none, such as a misspelt one or _newPlayerInCollection, is skipped
                // without error. With ["AlbumTutorial2Played", "Foo"], only AlbumTutorial2Played
                // becomes true.
                FieldInfo field = typeof(HintsSO).GetField(tutorials[i], BindingFlags.Instance | BindingFlags.Public);
                if (field != null && field.FieldType == typeof(bool))
                {
                    field.SetValue(this, true);
                }
            }
            // There is one save after the loop, even for an empty list; a null list throws at
            // tutorials.Count before this point.
            Save();
        }

        public void SetAllTutorialsPlayed()
        {
            AlbumTutorial1Played = true;
            AlbumTutorial2Played = true;
            AlbumTutorial3Played = true;
            AlbumTutorial4Played = true;
            AlbumTutorial5Played = true;
            Tutorial14Played = true;
            // Clears the running flag too, but leaves BriefcaseUnlocked and CardUpgradeBought as
            // they are.
            AlbumTutorial1Running = false;
            Save();
        }

        public override void WriteDefaults()
        {
            AlbumTutorial1Played = false;
            AlbumTutorial2Played = false;
            AlbumTutorial3Played = false;
            AlbumTutorial4Played = false;
            AlbumTutorial5Played = false;
            AlbumTutorial1Running = false;
            Tutorial14Played = false;
            BriefcaseUnlocked = false;
            CardUpgradeBought = false;
            _newPlayerInCollection = false;
        }
    }
}
