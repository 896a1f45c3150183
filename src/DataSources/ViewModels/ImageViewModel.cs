/*
 * A serializable view model holding an image's identifier, URL, title, alternate text and code,
 * built empty or from a GenericObject.
 */
using System;
using Melreza.Data.Generic;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    [Serializable]
    public class ImageViewModel
    {
        public Guid ImageId { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string AlternateText { get; set; }
        public string Code { get; set; }

        public ImageViewModel()
        {
        }

        public ImageViewModel(GenericObject from)
        {
        }
    }
}
