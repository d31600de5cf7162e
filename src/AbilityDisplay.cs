/*
 * Shows a card's ability as a localized name, an icon and a description panel that can be toggled
 * open. The base class keeps the panel state and the window controller. Each subclass's SetUp
 * builds localization terms from the card ID. ActiveAbilityDisplay uses the card's default ability
 * sprite. PasiveAbilityDisplay locks itself until the card reaches the unlock level and fills
 * description parameters with values from SpecialAbility. SetUp must be called for each card
 * before the display is meaningful.
 */
using Assets.Scripts.Objects.LeveledCards;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class AbilityDisplay : MonoBehaviour
{
    public Localize Name;
    public Image Icon;
    public GameObject description;
    public Localize descriptionText;
    public Button showBtn;
    public LocalizationParamsManager paramsDesc;
    public string ID;
    protected Assets.Scripts.Windows.UpgradeCardController cardControler;

    /// <summary>
    /// The open state is not stored separately: it is read from the description panel's own active
    /// flag, so a missing panel reads as closed and writes to it are ignored.
    /// </summary>
    protected bool openAbility
    {
        get
        {
            if (description == null)
                return false;
            return description.activeSelf;
        }
        set
        {
            if (description != null)
                description.SetActive(value);
        }
    }

    private void OnEnable(){
    }

    private void OnDisable(){
        
    }

    public void AbilityClick(){
        openAbility = !openAbility;
        description.SetActive(openAbility);
    }

    public virtual void SetUp(Card card, Assets.Scripts.Windows.UpgradeCardController controller)
    {
        // Reapplies the panel's current state, so a panel left open by an earlier card stays open.
        if(description)
            description.SetActive(openAbility);

        cardControler = controller;
    }
}

public class ActiveAbilityDisplay : AbilityDisplay
{
    public override void SetUp(Card card, Assets.Scripts.Windows.UpgradeCardController contoroller)
    {
        base.SetUp(card, contoroller);

        var type = card.Definition.DefaultAbility;
        // For a CardID of 5 the id is "5Ability2", giving the name term "Ability/5Ability2" and
        // the description term "Ability/5Ability2Desc".
        var id = card.CardID.ToString() + "Ability2";

        if (Name)
            Name.Term = "Ability/" + id;

        if (description)
            descriptionText.Term = "Ability/" + id + "Desc";

        if (Icon)
            Icon.sprite = Assets.Scripts.Core.Singleton<LeveledCardPresets>.Instance.GetAbilitySprite(card.Definition);
            
    }
}

public class PasiveAbilityDisplay : AbilityDisplay
{
    public Text UnlockLevelText;
    public GameObject LockShadow;
    
    public override void SetUp(Card card, Assets.Scripts.Windows.UpgradeCardController contoroller)
    {
        base.SetUp(card, contoroller);
        
        var id = card.CardID.ToString();
        // The ability is unlocked once the level reaches the threshold; for example, level 3 with
        // SpecialAbilityFromLevel 3 counts as open.
        var open = card.Data.Level >= card.Definition.SpecialAbilityFromLevel;
        // Constructed only to read NextLevel, Rate and Limit for the description parameters.
        var ability = new Assets.Scripts.Objects.SpecialAbility.SpecialAbility(card.CardID);// this is for data only

        if (LockShadow)
            LockShadow.SetActive(!open);
        
        if (UnlockLevelText)
            UnlockLevelText.text = card.Definition.SpecialAbilityFromLevel.ToString();

        if (Name)
        {
            // The name is hidden while locked, but its term is still set so that it is ready when
            // unlocked.
            Name.gameObject.SetActive(open);
            Name.Term = "Ability/" + id + "Ability";
        }

        if (descriptionText)
            descriptionText.Term = "Ability/" + id + "AbilityDesc";
        
        if (Icon)
            Icon.sprite = card.Definition.AvatarDefinition.AbilitySprite;
        
        // Two parameter sets are filled: the "%" names always scale by 100, while the plain names
        // scale only values whose magnitude is below 1.
        if (paramsDesc)
        {
            paramsDesc.SetParameterValue("%LEVEL",  AsPercents(ability.NextLevel).ToString(), true);
            paramsDesc.SetParameterValue("%RATE",   AsPercents(ability.Rate).ToString(), true);
            paramsDesc.SetParameterValue("%LIMIT",  AsPercents(ability.Limit).ToString(), true);
            
            paramsDesc.SetParameterValue("LEVEL",  ConvertPercents(ability.NextLevel).ToString(), true);
            paramsDesc.SetParameterValue("RATE",   ConvertPercents(ability.Rate).ToString(), true);
            paramsDesc.SetParameterValue("LIMIT",  ConvertPercents(ability.Limit).ToString(), true);
        }
    }
    
    /// <summary>
    /// For example, 0.25 becomes 25 and -0.5 becomes -50, but 1.5 is returned unchanged and
    /// unrounded.
    /// </summary>
    float ConvertPercents(float Value)
    {
        if (Mathf.Abs(Value) < 1)
        {
            Value = Value * 100; Value = Mathf.Round(Value);
        }
        return Value;
    }
    

    /// <summary>
    /// Always scales and rounds; for example, 1.5 becomes 150 and 0.333 becomes 33.
    /// </summary>
    float AsPercents(float Value)
    {
        Value = Value * 100; 
        Value = Mathf.Round(Value);
        return Value;
    }
}
