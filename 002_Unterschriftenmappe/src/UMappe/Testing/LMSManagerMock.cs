/*
 * Stands in for the license service: instead of making a network call, it deserializes a fixed
 * JSON response, maps it onto the stored license and kill switch settings, and reports success.
 * Both ExecuteLMSRequest overloads route to the same processing, and the key passed in has no
 * effect on the result.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Services.LMS;

namespace UMappe.Testing
{
    public class LMSManagerMock : ILMSManager
    {
        private async Task<bool> ProcessLMSRequest(string key)
        {
            // Reuses the stored license object when there is one, so fields not touched below keep
            // their earlier values.
            License license = Settings.License ?? new License();
           
            LMSResponseData data = JsonConvert.DeserializeObject<LMSResponseData>(@"
{'accountState':0,'blz':'20312763','technicalCustomerId':'CVB4L1AJ0GEA2RAK'}
");

            // States 0 and 6 set Type to 0, 7 marks the license expired, and any other state
            // leaves Type and Expired as they were.
            switch (data.state)
            {
                case 0:
                    license.Type = 0;
                    break;
                case 4:
                    license.Expired = false;
                    if (!string.IsNullOrEmpty(data.licenseKey))
                    {
                        // For example, the key "bw" gives Type 5, an eight-character key gives 2
                        // and any other key gives 3; without a key, a bank code gives 2.
                        if (data.licenseKey == "bw" || data.licenseKey == "sh")
                        {
                            license.Type = 5;
                        }
                        else
                        {
                            if (data.licenseKey.Length == 8)
                            {
                                license.Type = 2;
                            }
                            else
                            {
                                license.Type = 3;
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(data.blz))
                    {
                        license.Type = 2;
                    }
                    break;
                case 6:
                    license.Type = 0;
                    break;
                case 7:
                    license.Expired = true;
                    break;
            }

            // The license key wins over the bank code as the institute code.
            license.InstituteCode = !string.IsNullOrEmpty(data.licenseKey) ? data.licenseKey : data.blz;

            if (data.hotline != null)
            {
                license.ContactText = data.hotline.hoText;
                license.SupportedProduct = data.hotline.supportedProduct;
                license.Ben = data.hotline.ben;
                license.ContactFormAllowed = data.hotline.contactFormAllowed;
                license.Text = data.hotline.text;
                license.Phone = data.hotline.phone;
            }

            // A missing kill switch clears any earlier one rather than keeping it.
            if (data.killswitch != null)
            {
                Settings.Killswitch = new Killswitch
                {
                    Action = data.killswitch.action,
                    ExpDuration = data.killswitch.expDuraton,
                    Text = data.killswitch.text
                };
            }
            else
            {
                Settings.Killswitch = null;
            }

            license.BankCode = data.blz;

            bool blzispossible = data.blzPossible != null;
            // Possible bank codes are replaced only when the response lists them.
            if (blzispossible)
            {
                license.BankCodesPossible = data.blzPossible.ToArray();
            }           

            Settings.License = license;

            return true;
        }
       
        public async Task<bool> ExecuteLMSRequest()
        {
            return await ProcessLMSRequest(string.Empty);
        }

        public async Task<bool> ExecuteLMSRequest(string key)
        {
            return await ProcessLMSRequest(key);
        }
    }
}
