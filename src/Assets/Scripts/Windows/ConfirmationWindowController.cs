/*
 * Shows a two-button confirmation dialog and closes it with true for "yes" and false for "no".
 * PrepareToOpenWindow accepts either a ConfirmationWndSetup, which sets the icon, title, main text
 * and both buttons and is kept in _currentSetup, or a plain string, which replaces only the main
 * text. Awake caches the Text, Outline and Image components that the setup code recolors. OnEnable
 * and OnDisable attach and detach the click handlers. Those handlers use the stored setup's
 * YesButtonPosition to turn a physical left or right click back into yes or no.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using DorlaVia.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
	[System.Serializable]
	public class ConfirmationWndSetup
	{
		/// <summary>
		/// A null sprite hides IconImage rather than showing it empty.
		/// </summary>
		public Sprite IconSprite;
		public I2ColoredTermSelector TitleTerm = new I2ColoredTermSelector(false, Color.white, false, Color.black);
		public I2ColoredTermSelector MainTextTerm = new I2ColoredTermSelector(false, Color.black, false, ColorHelper.ConvertStringToColor("CACACAFF"));

		[Header("Buttons")]
		public Position YesButtonPosition = Position.Right;
		[Space(5)]
		public bool YesEnabled = true;
		public I2ColoredTermSelector YesTerm = new I2ColoredTermSelector(true, ColorHelper.ConvertStringToColor("325800FF"), true, ColorHelper.ConvertStringToColor("D7FF7CDA"));
		public Color YesButtonColor = ColorHelper.ConvertStringToColor("98E800FF");
		[Space(5)]
		public bool NoEnabled = true;
		public I2ColoredTermSelector NoTerm = new I2ColoredTermSelector(true, ColorHelper.ConvertStringToColor("4F1500FF"), true, ColorHelper.ConvertStringToColor("FFAA7CDA"));
		public Color NoButtonColor = ColorHelper.ConvertStringToColor("FF6400FF");

		public enum Position
		{
			Left,
			Right
		}
	}

	public class ConfirmationWindowController : PuppetBaseWindowController
	{
		[Space(10)]
		public Localize TitleLocalize;
		public Image IconImage;
		public Localize MainTextLocalize;

		[Header("Buttons")]
		public Button LeftButton;
		public Localize LeftLocalize;
		[Space(5)]
		public Button RightButton;
		public Localize RightLocalize;

		private Text _titleText;
		private Outline _titleTextOutline;
		private Text _mainText;
		private Outline _mainTextOutline;

		private Text _leftText;
		private Image _leftBkg;
		private Outline _leftTextOutline;

		private Text _rightText;
		private Image _rightBkg;
		private Outline _rightTextOutline;

		[SerializeField]
		private ConfirmationWndSetup _currentSetup;

		protected internal override void InitializeWindow()
		{
		}

		protected internal override void PrepareToOpenWindow(object context)
		{
			if(context != null)
			{
				ConfirmationWndSetup setup = context as ConfirmationWndSetup;
				if(setup != null)
				{
					// Kept so the click handlers can later tell which side is Yes.
					_currentSetup = setup;

					ConfirmationWndSetup wndSetup = setup;

					// Icon
					if(IconImage != null)
					{
						if(setup.IconSprite != null)
						{
							IconImage.enabled = true;
							IconImage.sprite = setup.IconSprite;
						}
						else
							IconImage.enabled = false;
					}

					// Title
					I2ColoredTermSelector termSelector = wndSetup.TitleTerm;
					if(TitleLocalize != null)
					{
						TitleLocalize.Term = termSelector.Term;
					}

					// Colors change only when the selector's flag is set; otherwise the component
					// keeps its current color, including one applied by an earlier setup.
					if(_titleText != null && termSelector.UseColor)
						_titleText.color = termSelector.Color;

					if(_titleTextOutline != null && termSelector.UseSecondaryColor)
						_titleTextOutline.effectColor = termSelector.SecondaryColor;

					// Main Text
					termSelector = wndSetup.MainTextTerm;
					if(MainTextLocalize != null)
					{
						MainTextLocalize.Term = termSelector.Term;
						// Re-enabled here because the string branch below switches it off.
						MainTextLocalize.enabled = true;
					}

					if(_mainText != null && termSelector.UseColor)
						_mainText.color = termSelector.Color;

					if(_mainTextOutline != null && termSelector.UseSecondaryColor)
						_mainTextOutline.effectColor = termSelector.SecondaryColor;

					SetupButtons(wndSetup);
				}
				else
				{
					// A raw string goes straight into the main Text with localization disabled.
					// Icon, title, buttons and _currentSetup all keep their previous values.
					string text = context as string;
					if(text != null)
					{
						if(MainTextLocalize != null)
							MainTextLocalize.enabled = false;

						if(_mainText != null)
							_mainText.text = text;
					}
				}
			}
		}

		/// <summary>
		/// base.Awake runs first, then components are looked up once so PrepareToOpenWindow and
		/// SetupButtons can recolor them without further lookups.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			if(TitleLocalize != null)
			{
				_titleText = TitleLocalize.GetComponent<Text>();
				_titleTextOutline = TitleLocalize.GetComponent<Outline>();
			}
			if(MainTextLocalize != null)
			{
				_mainText = MainTextLocalize.GetComponent<Text>();
				_mainTextOutline = MainTextLocalize.GetComponent<Outline>();
			}
			if(LeftLocalize != null)
			{
				_leftText = LeftLocalize.GetComponent<Text>();
				// The background Image is taken from the Button itself, not from the Localize
				// object.
				_leftBkg = LeftButton.GetComponent<Image>();
				_leftTextOutline = LeftLocalize.GetComponent<Outline>();
			}
			if(RightLocalize != null)
			{
				_rightText = RightLocalize.GetComponent<Text>();
				_rightBkg = RightButton.GetComponent<Image>();
				_rightTextOutline = RightLocalize.GetComponent<Outline>();
			}
		}

		/// <summary>
		/// Pairing AddListener here with RemoveListener in OnDisable keeps each handler registered
		/// once per enable cycle.
		/// </summary>
		private void OnEnable()
		{
			if(LeftButton != null)
			{
				LeftButton.onClick.AddListener(OnLeftClicked);
			}
			if(RightButton != null)
			{
				RightButton.onClick.AddListener(OnRightClicked);
			}
		}

		private void OnDisable()
		{
			if(LeftButton != null)
			{
				LeftButton.onClick.RemoveListener(OnLeftClicked);
			}
			if(RightButton != null)
			{
				RightButton.onClick.RemoveListener(OnRightClicked);
			}
		}

		/// <summary>
		/// Assigns Yes and No to the physical slots. For example, with YesButtonPosition = Right,
		/// the left slot gets NoTerm, NoButtonColor and NoEnabled, and the right slot gets the Yes
		/// values. Text and outline colors then follow each selector's flags.
		/// </summary>
		private void SetupButtons(ConfirmationWndSetup wndSetup)
		{
			I2ColoredTermSelector leftSelector;
			I2ColoredTermSelector rightSelector;
			if(wndSetup.YesButtonPosition == ConfirmationWndSetup.Position.Left)
			{
				leftSelector = wndSetup.YesTerm;
				rightSelector = wndSetup.NoTerm;

				if(_leftBkg != null)
				{
					_leftBkg.color = wndSetup.YesButtonColor;
				}
				if(_rightBkg != null)
				{
					_rightBkg.color = wndSetup.NoButtonColor;
				}

				LeftButton.gameObject.SetActive(wndSetup.YesEnabled);
				RightButton.gameObject.SetActive(wndSetup.NoEnabled);
			}
			else
			{
				leftSelector = wndSetup.NoTerm;
				rightSelector = wndSetup.YesTerm;

				if(_leftBkg != null)
				{
					_leftBkg.color = wndSetup.NoButtonColor;
				}
				if(_rightBkg != null)
				{
					_rightBkg.color = wndSetup.YesButtonColor;
				}

				LeftButton.gameObject.SetActive(wndSetup.NoEnabled);
				RightButton.gameObject.SetActive(wndSetup.YesEnabled);
			}

			// Left button
			if(LeftLocalize != null)
			{
				LeftLocalize.Term = leftSelector.Term;
			}

			if(_leftText != null && leftSelector.UseColor)
				_leftText.color = leftSelector.Color;

			if(_leftTextOutline != null && leftSelector.UseSecondaryColor)
				_leftTextOutline.effectColor = leftSelector.SecondaryColor;

			// Right button
			if(RightLocalize != null)
			{
				RightLocalize.Term = rightSelector.Term;
			}

			if(_rightText != null && rightSelector.UseColor)
				_rightText.color = rightSelector.Color;

			if(_rightTextOutline != null && rightSelector.UseSecondaryColor)
				_rightTextOutline.effectColor = rightSelector.SecondaryColor;
		}

		/// <summary>
		/// With Yes on the left this reports true; with Yes on the right the left button is No and
		/// reports false.
		/// </summary>
		private void OnLeftClicked()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

			if(_currentSetup.YesButtonPosition == ConfirmationWndSetup.Position.Left)
				CloseWindow(true);
			else
				CloseWindow(false);
		}

		/// <summary>
		/// The mirror of OnLeftClicked: with Yes on the left this reports false, otherwise true.
		/// </summary>
		private void OnRightClicked()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

			if(_currentSetup.YesButtonPosition == ConfirmationWndSetup.Position.Left)
				CloseWindow(false);
			else
				CloseWindow(true);
		}
	}
}
