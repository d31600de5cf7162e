using Assets.ExternalAssets.DorlaVia.View.Screen;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Screens.StadiumScreen
{
    public class StadiumController : BaseScreenController
    {
        public static string StadiumTimerID = "StadiumBuilding";

        private static Signal _onClaimButtonClickedSignal;

        public static Signal OnClaimButtonClickedSignal
        {
            get
            {
                if (_onClaimButtonClickedSignal == null)
                {
                    _onClaimButtonClickedSignal = new Signal();
                }

                return _onClaimButtonClickedSignal;
            }
        }

        private static Signal _onDoneButtonClickedSignal;

        public static Signal OnDoneButtonClickedSignal
        {
            get
            {
                if (_onDoneButtonClickedSignal == null)
                {
                    _onDoneButtonClickedSignal = new Signal();
                }

                return _onDoneButtonClickedSignal;
            }
        }

        private static Signal _onBuildingScreenExitSignal;

        public static Signal OnBuildingScreenExitSignal
        {
            get
            {
                if (_onBuildingScreenExitSignal == null)
                {
                    _onBuildingScreenExitSignal = new Signal();
                }

                return _onBuildingScreenExitSignal;
            }
        }
    }
}
