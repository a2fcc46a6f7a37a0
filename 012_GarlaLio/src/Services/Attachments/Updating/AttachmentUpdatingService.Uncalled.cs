using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Updating;

/// <summary>
/// Members of AttachmentUpdatingService that nothing calls; they need the user/option model of
/// another product (CurrentUser, EPermission, EOperationType, EOption, Translator), which exists
/// nowhere. Kept out of the build.
/// </summary>
public sealed partial class AttachmentUpdatingService
{
    /// <summary>
    /// Whether to update attachments from disk automatically
    /// </summary>
    private bool AutoUpdateFromDisk
    {
        get
        {
            // An option set on the logged-in user with this permission wins when it is true.
            // Otherwise the global option value is used.
            if (CurrentUser.IsLoggedIn()
                && CurrentUser.HasPermission((int)EPermission.WithoutERM, (int)EOperationType.View))
            {
                var user = CurrentUser.GetUser();
                if (user != null && user.GetOptionValueBool((int)GarlaLio.Constants.EOption.AutoUpdateAttachmentsFromDisk))
                    return true;
            }
            return Translator.GetOptionBoolValue(GarlaLio.Constants.EOption.AutoUpdateAttachmentsFromDisk);
        }
    }
}
