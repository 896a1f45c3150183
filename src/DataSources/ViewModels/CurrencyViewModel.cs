/*
 * Serializable currency view model, filled either by setting its properties or by copying label,
 * id and symbol from a Currency.
 */
using System;
using Melreza.WebStore.Compatibility.Data;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    [Serializable]
    public class CurrencyViewModel
    {
        public string Label { get; set; }
        public Guid CurrencyId { get; set; }
        public string Symbol { get; set; }
        /// <summary>
        /// The mapping constructor does not copy this from Currency, so it stays false unless a
        /// caller sets it.
        /// </summary>
        public bool IsDefault { get; set; }

        public CurrencyViewModel()
        {
        }

        /// <summary>
        /// The argument must not be null, since its members are read without a check.
        /// </summary>
        public CurrencyViewModel(Currency currency)
        {
            Label = currency.Label;
            CurrencyId = currency.CurrencyId;
            Symbol = currency.Symbol;
	    }
    }
}
