/*
 * Every balance change, whatever the public entry point, funnels into ChangeCurrency, which writes
 * the new value into the save data and then fires the change signals. Reads and writes go through
 * Data, which creates the storage on first use, so calls that arrive before Awake still reach the
 * saved balances. Alongside the balances the class holds the look of each currency (Definitions)
 * and a fixed price table looked up by enum index.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    // The wallet: balances per currency, saved through a JSDataStorage under GetDataStorageSaveName.
    // The Local variants only change the balance here (callers Save when they need it kept); the others also save it.
    public class Currency : Singleton<Currency>
    {
        /// <summary>
        /// Searched by GetCurrencyDefinition; a null list makes every lookup return null.
        /// </summary>
        public CurrencyDefinitions Definitions = new CurrencyDefinitions();

        // Indexed by PriceNames.
        public CurrencyAmount[] Prices;

        // (id, balance, difference, position)
        public Signal<CurrencyID, long, long, Vector3> SignalOnCurrencyChange = new Signal<CurrencyID, long, long, Vector3>();
        // (balance, difference, position)
        public Signal<long, long, Vector3> SignalOnCoinsChange = new Signal<long, long, Vector3>();
        // (id, shown value, difference)
        public Signal<CurrencyID, long, long> SignalOnCurrencyDisplayValueChange = new Signal<CurrencyID, long, long>();

        /// <summary>
        /// Created once by Load; until then Save writes nothing.
        /// </summary>
        private JSDataStorage<CurrencySO> _dataStorage;

        /// <summary>
        /// Overridable, so a subclass can keep its balances under a different save name.
        /// </summary>
        protected virtual string GetDataStorageSaveName
        {
            get { return "currency"; }
        }

        /// <summary>
        /// Calls Load first on every read, so the storage exists even when a method runs before
        /// Awake.
        /// </summary>
        private CurrencySO Data
        {
            get
            {
                Load();
                return _dataStorage.Data;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            Load();
        }

        private void Load()
        {
            if (_dataStorage == null)
            {
                _dataStorage = new JSDataStorage<CurrencySO>(GetDataStorageSaveName, "penize");
            }
        }

        /// <summary>
        /// Returns null when there is no instance, no price table, or the enum value lies past the
        /// end of Prices.
        /// </summary>
        public static CurrencyAmount GetPrice(PriceNames priceName)
        {
            Currency currency = Instance;
            int index = (int)priceName;
            if (currency == null || currency.Prices == null || index >= currency.Prices.Length)
            {
                return null;
            }
            return currency.Prices[index];
        }

        public CurrencyDefinition GetCurrencyDefinition(CurrencyID currencyID)
        {
            if (Definitions == null || Definitions.List == null)
            {
                return null;
            }
            return Definitions.List.Find(x => x.ID == currencyID);
        }

        public BundleInfo GetBundleInfo(string productID)
        {
            var bundleInfo = new BundleInfo();
            bundleInfo.Init();
            return bundleInfo;
        }

        /// <summary>
        /// A currency with no save id reads as 0.
        /// </summary>
        public long GetCurrency(CurrencyID currencyID)
        {
            string saveID = CurrencyUtils.IDToSaveID(currencyID);
            return saveID == null ? 0 : Data.Get(saveID);
        }

        public void AddCurrency(CurrencyAmount currencyAmount)
        {
            AddCurrency(currencyAmount, Vector3.zero);
        }

        /// <summary>
        /// Changes the balance but writes to disk only when save is true.
        /// </summary>
        public void AddCurrency(CurrencyAmount currencyAmount, bool save)
        {
            AddCurrencyLocal(currencyAmount);
            if (save)
            {
                Save();
            }
        }

        /// <summary>
        /// A null amount is ignored and nothing is saved.
        /// </summary>
        public void AddCurrency(CurrencyAmount currencyAmount, Vector3 position)
        {
            if (currencyAmount != null)
            {
                ChangeCurrency(currencyAmount.ID, currencyAmount.Value, position);
                Save();
            }
        }

        public void AddCurrency(CurrencyID currencyID, long amount)
        {
            ChangeCurrency(currencyID, amount, Vector3.zero);
            Save();
        }

        public void AddCoins(int amount, Vector3 position)
        {
            ChangeCurrency(CurrencyID.Coins, amount, position);
            Save();
        }

        public void AddCurrencyLocal(CurrencyAmount currencyAmount)
        {
            if (currencyAmount != null)
            {
                ChangeCurrency(currencyAmount.ID, currencyAmount.Value, Vector3.zero);
            }
        }

        public void AddCurrencyLocal(CurrencyID currencyID, long amount)
        {
            ChangeCurrency(currencyID, amount, Vector3.zero);
        }

        /// <summary>
        /// Saves only when the spend went through.
        /// </summary>
        public bool SpendCurrency(CurrencyID currencyID, int amount)
        {
            if (!SpendCurrencyLocal(currencyID, amount))
            {
                return false;
            }
            Save();
            return true;
        }

        public bool SpendCurrencyLocal(CurrencyAmount currencyAmount)
        {
            return currencyAmount != null && SpendCurrencyLocal(currencyAmount.ID, currencyAmount.Value);
        }

        // Refused, leaving the balance as it is, when it holds less than the amount.
        public bool SpendCurrencyLocal(CurrencyID currencyID, long amount)
        {
            // A negative amount is refused as well; an amount of 0 succeeds without touching the
            // balance or firing any signal.
            if (amount < 0 || GetCurrency(currencyID) < amount)
            {
                return false;
            }
            if (amount > 0)
            {
                ChangeCurrency(currencyID, -amount, Vector3.zero);
            }
            return true;
        }

        public void Save()
        {
            if (_dataStorage != null)
            {
                _dataStorage.Save();
            }
        }

        /// <summary>
        /// The only place a balance changes; it does not save, its callers do. It returns silently
        /// for a currency without a save id, a zero difference, or a withdrawal larger than the
        /// balance, so balances never go below zero here. Example: balance 50 and difference -80
        /// change nothing and fire nothing; difference -30 stores 20 and the signals carry 20 and
        /// -30.
        /// </summary>
        private void ChangeCurrency(CurrencyID currencyID, long difference, Vector3 position)
        {
            string saveID = CurrencyUtils.IDToSaveID(currencyID);
            if (saveID == null || difference == 0 || (difference < 0 && Data.Get(saveID) < -difference))
            {
                return;
            }

            long balance = Data.Get(saveID) + difference;
            Data.Set(saveID, balance);

            // Listeners get the new balance and the change; the coins signal fires only for Coins,
            // and the display signal always fires last.
            SignalOnCurrencyChange.Dispatch(currencyID, balance, difference, position);
            if (currencyID == CurrencyID.Coins)
            {
                SignalOnCoinsChange.Dispatch(balance, difference, position);
            }
            SignalOnCurrencyDisplayValueChange.Dispatch(currencyID, balance, difference);
        }
    }
}
