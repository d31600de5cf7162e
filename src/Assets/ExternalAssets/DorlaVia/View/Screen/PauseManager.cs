/*
 * Toggles a pause canvas and the game clock together, with Escape or via Pause; Quit exits the
 * application.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    public class PauseManager : MonoBehaviour
    {
        private Canvas _canvas;

        void Start()
        {
            _canvas = GetComponent<Canvas>();
            _canvas.enabled = false;
        }
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                Pause();
        }

        public void Pause()
        {
            _canvas.enabled = !_canvas.enabled;
            // A timeScale of 0 becomes 1; any other value, for example 0.5, becomes 0.
            Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
        }
        public void Quit()
        {
            Application.Quit();
        }
    }
}
