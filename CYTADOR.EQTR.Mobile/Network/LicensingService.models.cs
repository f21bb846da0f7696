/*
 * Plain data types exchanged with LicensingService: request inputs for the licensing API client,
 * the validation result, and DeviceLicenseInfo, which is both the stored license record and an
 * AutoMapper target.
 */
using CYTADOR.EQTR.DependencyInjection;
using System;

namespace CYTADOR.EQTR.Mobile.Network
{
    public class LicenseValidationResult
    {
        public bool IsValid { get; set; }
        /// <summary>
        /// Filled from the API result's Message by NetworkMapperConfiguration.
        /// </summary>
        public string? ErrorMessage { get; set; }
    }

    public class ValidateLicenseRequestParams
    {
        public string? UUID { get; set; }
    }

    public class LicenseDeviceRequestParams
    {
        public string? Code { get; set; }
        public string? UUID { get; set; }
        public string? DeviceName { get; set; }
        public string? UserEmail { get; set; }
        public string? DeviceOs { get; set; }
    }

    /// <summary>
    /// Mapped by matching property names from two API result types, so a property with no
    /// same-named source member stays at its default.
    /// </summary>
    public class DeviceLicenseInfo
    {
        public int Id { get; set; }
        public bool IsTrial { get; set; }
        public int? TrialDays { get; set; }
        public bool IsActivated { get; set; }
        public bool IsActive { get; set; }
        public string? CustomerName { get; set; }
        public string? DeviceName { get; set; }
        public string? RelatedUUID { get; set; }
        public string? LicenseCode { get; set; }

        public string? UserId { get; set; }
        public string? UserEmail { get; set; }

        public DateTime? ActivatedAtUtc { get; set; }

        public DateTime? ValidToUtc { get; set; }

        public DateTime? ValidFromUtc { get; set; }

        public short? OfflineWarningStartDays { get; set; }

        public short? OfflineWarningEndDays { get; set; }
    }
}
