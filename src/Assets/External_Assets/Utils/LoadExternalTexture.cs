/*
 * Shows a sprite downloaded from URL on the object's SpriteRenderer or Image, with the default
 * sprite shown in the meantime. Downloaded sprites go into a static cache keyed by URL and shared
 * by every instance, so later requests for a cached URL skip the download. If a download fails
 * while InternetChecker reports no connection, Update waits until the connection returns and
 * retries. While it waits, it asks the checker to test the connection again every seven seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils
{
    public class LoadExternalTexture : MonoBehaviour
    {
        public static Dictionary<string, Sprite> _CachedSprites = new Dictionary<string, Sprite>();
        public Sprite SpriteDefault;
        public string URL = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";

        /// <summary>
        /// True once a sprite for URL is shown or URL is empty; this stops Update's retries.
        /// </summary>
        private bool m_Loaded;
        public float pixelToUnits = 1f;
        /// <summary>
        /// Retry countdown in seconds, positive only after a download failed while offline.
        /// </summary>
        private float m_RefreshConection = -1;
        private float m_CheckInternetConection = 7f;
        private const float TIME_TO_CHECK_ITERNET = 7f;

        /// <summary>
        /// Each enable starts over from URL, and OnDisable stops any pending download, so a sprite
        /// arrives only while the object stays enabled.
        /// </summary>
        private void OnEnable()
        {
            SetTextureAsych(URL);
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        private void SetSprite(Sprite sprite)
        {
            SpriteRenderer sp = GetComponent<SpriteRenderer>();
            Image img = GetComponent<Image>();

            if (sp != null)
            {
                sp.sprite = sprite;
            }

            if (img != null)
            {
                img.sprite = sprite;
                // Resizes the Image to the sprite's pixel size, so the layout follows the
                // downloaded image.
                img.SetNativeSize();
            }
        }


        IEnumerator LoadTextureAsynch()
        {
            string url = URL;
            WWW www = new WWW(url);
            yield return www;

            Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
            if (texture != null) 
            {
                // Uses the whole texture, a centred pivot and pixelToUnits pixels per world unit.
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), pixelToUnits);
                _CachedSprites[url] = sprite;
                if (url == URL)
                {
                    m_Loaded = true;
                    SetSprite(sprite);
                }
            }
            else if (!string.IsNullOrEmpty(www.error) && !InternetChecker.Instance.IsInternetAvailable)
            {
                // Only a failure while the checker reports offline schedules a retry, which runs
                // after five seconds of being online; other failures leave the default sprite.
                m_RefreshConection = 5f;
            }
        }

        /// <summary>
        /// Shows the default sprite first, then either shows a cached sprite at once or starts a
        /// download; an empty url counts as loaded and keeps the default. The download starts only
        /// while the component is active and enabled; otherwise OnEnable starts it later from URL.
        /// </summary>
        public void SetTextureAsych(string url)
        {
            m_Loaded = false;
            if (SpriteDefault != null) 
            {
                SetSprite(SpriteDefault);
            }
            URL = url;

            if (string.IsNullOrEmpty(URL))
            {
                m_Loaded = true;

                return;
            }

            Sprite texture = null;
            if (_CachedSprites.ContainsKey(url))
            {
                texture = _CachedSprites[url];
                m_Loaded = true;
                SetSprite(texture);
            }
            else
            {
                if (isActiveAndEnabled) StartCoroutine(LoadTextureAsynch());
            }
        }

        private void Update()
        {
            // Runs only while a retry is pending: it counts down while online and retries at zero,
            // and otherwise re-runs the connection check every TIME_TO_CHECK_ITERNET seconds.
            if (m_RefreshConection > 0 && !m_Loaded)
            {
                if (InternetChecker.Instance.IsInternetAvailable)
                {
                    m_RefreshConection -= Time.deltaTime;
                    if (m_RefreshConection <= 0)
                    {
                        StartCoroutine(LoadTextureAsynch());
                    }
                }
                else
                {
                    m_CheckInternetConection -= Time.deltaTime;
                    if (m_CheckInternetConection <= 0)
                    {
                        InternetChecker.Instance.CheckConnection();
                        m_CheckInternetConection = TIME_TO_CHECK_ITERNET;
                    }
                }

            }

        }
    }
}
