namespace Melreza.WebStore.Extensions
{
    /// <summary>
    /// An installed extension.
    /// </summary>
    public class ExtensionInfo
    {
        /// <summary>
        /// Name of the extension, also the start of its folder name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Installed version, the end of its folder name.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Only active extensions are served.
        /// </summary>
        public bool IsActive { get; set; }
    }
}
