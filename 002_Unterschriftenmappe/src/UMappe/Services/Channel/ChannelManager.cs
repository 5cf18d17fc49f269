/*
 * Asks a channel service for the bank's branding and keeps the locally stored branding in step
 * with the reply. FetchBrandingData builds a request that describes the device and app and holds
 * one branding service entry, which carries the id and version of any stored branding. It sends
 * the request through a ChannelRestClient built from the two injected dependencies, then reads the
 * first service entry in the reply that has branding. The only state it changes is
 * Settings.Branding: a NotPresent status removes it, an Outdated status or no branding entry
 * leaves it as is, and any other status replaces it.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;
using UMappe.Configuration;
using UMappe.Services.Channel.RestSharp;
using UMappe.Helpers;
using System.Linq;
using UMappe.Entities;
using System;

namespace UMappe.Services.Channel
{
    /// <summary>
    /// Keeps the injected config manager and HTTP client only so it can pass them to a new
    /// ChannelRestClient on each fetch.
    /// </summary>
    public class ChannelManager : IChannelManager
    {
        private readonly IConfigManager _configManager;
        private readonly SFServicesHttpClient _httpClient;

        public ChannelManager(IConfigManager configManager, SFServicesHttpClient httpClient)
        {
            _configManager = configManager;
            _httpClient = httpClient;
        }

        /// <summary>
        /// Maps OS and idiom to a numeric platform id: Android tablet 9, Android phone 3, iOS
        /// tablet 6. Every other case falls through to 1, including iOS phones, other platforms and
        /// an unknown idiom.
        /// </summary>
        private int getPlatformId() {
            var osType = DeviceInfo.Platform;
            var idiom = DeviceInfo.Idiom;
            if (osType == DevicePlatform.Android && idiom == DeviceIdiom.Tablet)
            {
                return 9;
            }
            else if (osType == DevicePlatform.Android && idiom == DeviceIdiom.Phone)
            {
                return 3;
            }
            else if (osType == DevicePlatform.iOS && idiom == DeviceIdiom.Tablet)
            {
                return 6;
            }
            return 1;
        }


       /// <summary>
       /// Returns false only when the client returns null. It returns true whenever any reply
       /// arrives, even one with no branding entry or one that changed nothing. Exceptions from the
       /// request or from Base64 decoding are not caught here.
       /// </summary>
       public async Task<bool> FetchBrandingData(string blz)
        {
                // Read before the request is built, so that a stored branding's id and version can
                // be written into the service entry below.
                var branding = Settings.Branding;

                var productId = _configManager.ProductId;
                var clientId = Settings.ClientId;
                    // Screen sizes are sent as 0 and promotions as false. The services list has
                    // exactly one NonNeoService entry, whose id and version start at 0 when
                    // nothing is stored.
                    var channelRequestData = new ChannelRequestData()
                    {
                        blz = blz,
                        clientId = clientId,
                        manufacturer = DeviceInfo.Manufacturer,
                        model = DeviceInfo.Model,
                        osVersion = DeviceInfo.VersionString,
                        platformId = getPlatformId(),
                        productId = productId,
                        productVersion = AppInfo.VersionString,
                        screenHeight = 0,
                        screenWidth = 0,
                        promotionsWanted = false,
                        services = new System.Collections.Generic.List<Service>()
                        {
                           new NonNeoService()
                            {
                                service = SharedConstants.ServiceName.Branding,
                                id = 0,
                                version = 0
                            }
                        }
                    };

                    // The casts depend on services[0] being the NonNeoService created just above.
                    if (branding != null)
                    {
                        ((NonNeoService)channelRequestData.services[0]).id = branding.Id;
                        ((NonNeoService)channelRequestData.services[0]).version = branding.Version;
                    }
                   

                // A new client is built on every call; nothing is cached between fetches.
                var channelRestClient = new ChannelRestClient(_configManager, _httpClient);
                var channelResponseData = await channelRestClient.GetBrandingData(channelRequestData);

                if (channelResponseData != null)
                {
                    // The null-conditional access gives null when no service entry carries
                    // branding, so neither branch below runs.
                    var brandingDataEntity = channelResponseData.services.FirstOrDefault(service => service.branding != null)?.branding;

                    if (brandingDataEntity != null && brandingDataEntity.status == Constants.RamStatus.NotPresent)
                    {
                        // A NotPresent status deletes the stored branding.
                        Settings.RemoveBranding();
                    }
                    else if (brandingDataEntity != null && brandingDataEntity.status != Constants.RamStatus.Outdated)
                    {
                        // Reached for any status other than NotPresent and Outdated, so an
                        // unrecognised or null status also replaces the stored branding.
                        var svgImageBranding = new Branding();

                        // With an empty or missing logo, SVGImage stays unset, but the new id and
                        // version are still stored.
                        if (!string.IsNullOrEmpty(brandingDataEntity.logoImage))
                        {
                            // logoImage holds Base64 text; the decoded bytes are read as UTF-8 SVG
                            // markup.
                            var data = System.Convert.FromBase64String(brandingDataEntity.logoImage);
                            svgImageBranding.SVGImage = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                            // An exact text replace: fill="#000000" becomes fill="#ffffff", while
                            // the short form "#000" is left as it is.
                            svgImageBranding.SVGImage = svgImageBranding.SVGImage.Replace("#000000", "#ffffff");
                        }

                        svgImageBranding.Id = brandingDataEntity.id;
                        svgImageBranding.Version = brandingDataEntity.version;

                        // Overwrites the whole stored branding object, not single fields.
                        Settings.Branding = svgImageBranding;
                    }
                }
                else
                {
                    return false;
                }

                return true;
        }   
    }


}
