using Melreza.WebStore.Extensions;

namespace Melreza.WebStore.Web.Extensions
{
    /// <summary>
    /// Interface de définition des extensions de menu
    /// </summary>
    public interface IMenuProviderComponent : IExtensionComponent, IRequireAdditionnalAssemblyComponent
    {
        /// <summary>
        /// Returns the menu node this extension adds under the given name.
        /// </summary>
        MenuNode GetChildNode(string name);
    }
}
