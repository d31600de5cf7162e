/*
 * Relays a group of parameterless public calls, named for stages of an upgrade animation, to
 * StrangeIoC signals. Each call dispatches one Signal, and listeners subscribe to that same Signal
 * through the matching property. Every Signal is created on first access from either side, so
 * subscribing and dispatching work in any order and never meet a null.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Core.View.Window
{
    public class UpgradingAnimEvents : MonoBehaviour
    {
        /// <summary>
        /// Stays null until the matching property is first read. Always read through the property
        /// and never through the field, or a listener may hit null.
        /// </summary>
        private Signal _signalOnShowedBonusHealth;
        private Signal _signalOnBonusStrenght;
        private Signal _signalOnCardNum;
        private Signal _signalOnContinueButton;

        /// <summary>
        /// Creates the signal lazily on first read and returns that same instance afterwards, so
        /// subscribers and dispatchers share it.
        /// </summary>
        public Signal SignalOnShowedBonusHealth
        {
            get
            {
                if (_signalOnShowedBonusHealth == null)
                {
                    _signalOnShowedBonusHealth = new Signal();
                }

                return _signalOnShowedBonusHealth;
            }
        }

        public Signal SignalOnBonusStrenght
        {
            get
            {
                if (_signalOnBonusStrenght == null)
                {
                    _signalOnBonusStrenght = new Signal();
                }
                return _signalOnBonusStrenght;
            }
        }

        public Signal SignalOnCardNum
        {
            get
            {
                if (_signalOnCardNum == null)
                {
                    _signalOnCardNum = new Signal();
                }

                return _signalOnCardNum;
            }
        }

        public Signal SignalOnContinueButton
        {
            get
            {
                if (_signalOnContinueButton == null)
                {
                    _signalOnContinueButton = new Signal();
                }

                return _signalOnContinueButton;
            }
        }

        /// <summary>
        /// Goes through the property, so a dispatch with no listeners still creates the signal and
        /// does nothing else.
        /// </summary>
        public void ShowedBonusHealth()
        {
            SignalOnShowedBonusHealth.Dispatch();
        }

        public void ShowedBonusStrenght()
        {
            SignalOnBonusStrenght.Dispatch();
        }

        /// <summary>
        /// Dispatches SignalOnCardNum; the method name and the signal name differ, so look here
        /// when wiring listeners.
        /// </summary>
        public void ShowedCardStats()
        {
            SignalOnCardNum.Dispatch();
        }

        public void ShowedContinueButton()
        {
            SignalOnContinueButton.Dispatch();
        }
    }
}
