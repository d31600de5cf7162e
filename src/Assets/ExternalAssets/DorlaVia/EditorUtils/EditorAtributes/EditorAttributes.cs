/*
 * Declares attributes that carry settings for custom inspector drawing. They cover buttons for
 * methods, exposed properties, list fields, conditional hiding, disabled fields, help boxes and
 * type enforcement. The attributes derived from PropertyAttribute are the kind Unity pairs with
 * property drawers. The plain System.Attribute ones can only be read through reflection. Each
 * attribute stores data and does no drawing itself. DEMOAtributes applies two of them to show the
 * intended syntax.
 */
using System;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes
{
    // use with methods
    [AttributeUsage(AttributeTargets.Method)]
    public class ShowAsButtonAttribute : System.Attribute
    {
        /// <summary>
        /// Both stay null when the parameterless constructor is used; the one-argument constructor
        /// leaves BtnTitle null.
        /// </summary>
        public string Description;
        public string BtnTitle;

        public ShowAsButtonAttribute() { }
        public ShowAsButtonAttribute(string description) : this(description, null) { }
        public ShowAsButtonAttribute(string description, string btnTitle)
        {
            this.Description = description;
            this.BtnTitle = btnTitle;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ExposePropertyAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class BetterListAttribute : System.Attribute
    {
        /// <summary>
        /// Delegate-typed fields cannot be given as named arguments inside the attribute brackets,
        /// because attribute arguments must be constants, types or arrays.
        /// </summary>
        public System.Delegate Description;
        public System.Delegate BtnTitle;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct)]
    public class ConditionalHideAttribute : PropertyAttribute
    {
        /// <summary>
        /// Names the member whose value decides visibility. ConditionalSourceField2 stays empty
        /// unless one of the two-field constructors sets it.
        /// </summary>
        public string ConditionalSourceField;
        public string ConditionalSourceField2 = string.Empty;
        /// <summary>
        /// Both flags are false unless a constructor that takes them is used.
        /// </summary>
        public bool HideInInspector;
        public bool Inverse;

        public ConditionalHideAttribute(string conditionalSourceField)
        {
            this.ConditionalSourceField = conditionalSourceField;
            this.HideInInspector = false;
            this.Inverse = false;
        }

        public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
        {
            this.ConditionalSourceField = conditionalSourceField;
            this.HideInInspector = hideInInspector;
            this.Inverse = false;
        }

        public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector, bool inverse)
        {
            this.ConditionalSourceField = conditionalSourceField;
            this.HideInInspector = hideInInspector;
            this.Inverse = inverse;
        }

        /// <summary>
        /// The only constructor that sets every option at once: two source fields, the hide flag
        /// and the inversion.
        /// </summary>
        public ConditionalHideAttribute(string conditionalSourceField, string conditionalSourceField2, bool hideInInspector, bool inverse)
        {
            this.ConditionalSourceField = conditionalSourceField;
            this.ConditionalSourceField2 = conditionalSourceField2;
            this.HideInInspector = hideInInspector;
            this.Inverse = inverse;
        }

        public ConditionalHideAttribute(string conditionalSourceField, string conditionalSourceField2)
        {
            this.ConditionalSourceField = conditionalSourceField;
            this.ConditionalSourceField2 = conditionalSourceField2;
            this.HideInInspector = false;
            this.Inverse = false;
        }
    }

    /// <summary>
    /// Sample component showing how the attributes are written; both tagged methods have empty
    /// bodies.
    /// </summary>
    public class DEMOAtributes : MonoBehaviour, IInspectable
    {
        [DisableInInspector]
        public string DisabledProperty = "can't touch me";

        /// <summary>
        /// Used without arguments, so the button has no description and no title.
        /// </summary>
        [ShowAsButton]
        void PrintSomethingToDebug()
        {
        }

        /// <summary>
        /// Supplies both the description and the button title.
        /// </summary>
        [ShowAsButton("Method description", "Button Title")]
        void PrintSomethingElseToDebug()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct)]
    public class DisableInInspectorAttribute : PropertyAttribute
    {
    }

    public class DisplayScriptableObjectPropertiesAttribute : PropertyAttribute
    {
    }

    /// <summary>
    /// Marked Inherited = true, so subclasses that override a tagged member keep the attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public class HelpBoxAttribute : PropertyAttribute
    {
        public string Text;

        public HelpBoxAttribute(string text)
        {
            this.Text = text;
        }
    }
    public class InspectorTypeEnforcerAttribute : PropertyAttribute
    {
        /// <summary>
        /// The type given to the constructor is stored unchanged for whatever code reads the
        /// attribute.
        /// </summary>
        public Type EnforcedType;

        public InspectorTypeEnforcerAttribute(Type enforcedType)
        {
            this.EnforcedType = enforcedType;
        }
    }

}
