/*
 * Unity component that keeps two tutorial task assets, set in the inspector, and the parent
 * controller handed to it through InitializeTutorial.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    public class TutorialShopWindowController : MonoBehaviour
    {

        private UnityEngine.Object _parentController;

        public TutorialTask Tutorial12;
        public TutorialTask Tutorial13;

        void Start () 
        {
        }
	
        // Update is called once per frame
        void Update () {
	
        }

        /// <summary>
        /// Stores the given object for later use; a second call replaces the earlier reference.
        /// </summary>
        public void InitializeTutorial(UnityEngine.Object parentController) 
        {
            _parentController = parentController;
        }

        public void CallTutorialList() 
        {
        }
    }
}
