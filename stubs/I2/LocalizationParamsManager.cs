// Stand-in for I2 Localization (LocalizationParamsManager): named values that replace "{[NAME]}" in the
// translations of the Localize components of its GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LocalizationParamsManager : MonoBehaviour
    {
        [Serializable]
        public struct ParamValue
        {
            public string Name;
            public string Value;
        }

        public List<ParamValue> _Params = new List<ParamValue>();

        public void SetParameterValue(string ParamName, string ParamValue, bool localize = true)
        {
            _Params.RemoveAll(p => p.Name == ParamName);
            _Params.Add(new ParamValue { Name = ParamName, Value = ParamValue });
            if (localize)
            {
                foreach (Localize target in GetComponents<Localize>())
                {
                    target.OnLocalize();
                }
            }
        }

        internal string ApplyParameters(string translation)
        {
            foreach (ParamValue p in _Params)
            {
                translation = translation.Replace("{[" + p.Name + "]}", p.Value);
            }
            return translation;
        }
    }
}
