/*
 * Base for parking registration rows that edit or delete their permit through the owning old
 * detail view model. Editing shows an input dialog prefilled with the current plate. A null result
 * means the dialog was cancelled and nothing is sent; otherwise the subclass's UpdatePermit
 * receives the entered text and an analytics event is logged. Deleting asks for confirmation
 * first, then has the parent delete by the current plate and logs its own event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;

namespace ELDANOR.App.Core.ViewModels.Parking
{
    public abstract class BaseRegistrationWrapper : ViewModel, IBaseRegistrationWrapper
    {
        public abstract string LicensePlate { get; }

        public abstract string AdditionalText { get; }

        protected abstract Task UpdatePermit(string licensePlate);

        protected BaseRegistrationWrapper(OldDetailParkingViewModel parent)
        {
            Parent = parent;
        }

        protected OldDetailParkingViewModel Parent { get; }

        public async Task EditParking()
        {
            var changePermitText = await Parent.ShowInputDialog(
               "MessageEditParking",
               "Edit",
               "Save",
               "Cancel",
               "HintParking",
               LicensePlate);

            if (changePermitText == null)
                return;

            await UpdatePermit(changePermitText);

            EldanorApp.LogAnalytic("ParkingRegistration Item edited", new Dictionary<string, string>());
        }

        public async Task DeleteParking()
        {
            if (!await Parent.ShowDialogBoxDeleteAction())
                return;

            await Parent.DeletePermit(LicensePlate);

            EldanorApp.LogAnalytic("ParkingRegistration Item deleted", new Dictionary<string, string>());
        }
    }
}
