/*
 * Hands out one shared default instance per localized view model type, created on its first
 * request and cached for the life of the process. IsDefaultValue tells whether an object is that
 * cached default, such as the fallback a culture lookup returns when no entry matches.
 */
using System;
using System.Collections.Generic;
using Melreza.WebStore.Compatibility.Data;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    public class LocalizedViewModelOperator
    {
        /// <summary>
        /// Built by the static initializer, so every GetInstance call returns this one object.
        /// </summary>
        private static LocalizedViewModelOperator _instance = new LocalizedViewModelOperator();
        private Dictionary<Type, ILocalizedViewModel> _localizedViewModels;

        #region Constructors
        private LocalizedViewModelOperator()
        {
            _localizedViewModels = new Dictionary<Type, ILocalizedViewModel>();
        }
        #endregion

        #region GetInstance
        /// <summary>
        /// Returns the operator instance
        /// </summary>
        public static LocalizedViewModelOperator GetInstance()
        {
            return _instance;
        }
        #endregion

        #region GetDefaultValue

        public TLocalizedViewModel GetDefaultValue<TLocalizedViewModel>()
            where TLocalizedViewModel : ILocalizedViewModel, new()
        {
            TLocalizedViewModel lvmDefaultValue;
            // Check and insert under one lock, so concurrent first calls store and share one
            // instance.
            lock (_localizedViewModels)
            {
                if (_localizedViewModels.ContainsKey(typeof(TLocalizedViewModel)))
                {
                    lvmDefaultValue = (TLocalizedViewModel)(_localizedViewModels[typeof(TLocalizedViewModel)]);
                }
                else
                {
                    // For a struct, default(T) is non-null and is stored as is; for a class it is
                    // null, so the parameterless constructor builds the instance instead.
                    lvmDefaultValue = default(TLocalizedViewModel) != null ? default(TLocalizedViewModel) : new TLocalizedViewModel();
                    _localizedViewModels[typeof(TLocalizedViewModel)] = lvmDefaultValue;
                }
            }
            return lvmDefaultValue;
        }
        #endregion

        #region IsDefaultValue
        /// <summary>
        /// Returns a value indicating if the lvm is the class default value
        /// </summary>
        /// <param name="lvm">The localized view model.</param>
        public bool IsDefaultValue<TLocalizedViewModel>(TLocalizedViewModel lvm)
            where TLocalizedViewModel : ILocalizedViewModel, new()
        {
            // Uses the type's own Equals; for a class without an override, that means the same
            // object reference.
            return GetDefaultValue<TLocalizedViewModel>().Equals(lvm);
        }
        #endregion
        
    }
}
