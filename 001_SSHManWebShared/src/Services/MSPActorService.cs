/*
 * Checks an MSP user's claims and, when they pass, builds the identity that acts for that user
 * inside a customer tenant. ValidateMSPUser reports failures as a result carrying an error code,
 * while BuildActor runs the same checks and turns any failure into an ArgumentException.
 */
using System;
using SSHManWeb.Shared.Models;
namespace SSHManWeb.Shared.Services {
	public static class MSPActorService {
		public static APIResultModel ValidateMSPUser(UserInfoFromClaimsModel mspUser) {
			if (mspUser == null)
				return new APIResultModel(false, "Error [E1600]: The MSP user is missing from the request");
			if (FormatCheckerService.IsGuid(mspUser.TenantId) == false)
				return new APIResultModel(false, "Error [E1601]: Invalid MSP tenant ID");
			if (FormatCheckerService.IsGuid(mspUser.UserGuid) == false)
				return new APIResultModel(false, "Error [E1602]: Invalid MSP user ID");
			if (IsPrintableAndWithinMaxLength(mspUser.UserName) == false ||
					IsPrintableAndWithinMaxLength(mspUser.Email) == false)
				return new APIResultModel(false, "Error [E1603]: Invalid MSP user name or email");
			return new APIResultModel(true, "Success");
		}
		public static UserInfoFromClaimsModel BuildActor(UserInfoFromClaimsModel mspUser, string customerTenantID) {
			var validationResult = ValidateMSPUser(mspUser);
			if (validationResult.Success == false)
				throw new ArgumentException(validationResult.Message, nameof(mspUser));
			if (FormatCheckerService.IsGuid(customerTenantID) == false)
				throw new ArgumentException("Invalid customer tenant ID", nameof(customerTenantID));
			// A blank user name falls back to the GUID, giving labels such as "Ann (MSP <msp
			// tenant>)". The actor keeps the MSP user's GUID but takes the customer tenant ID.
			var mspUserLabel = string.IsNullOrWhiteSpace(mspUser.UserName) ? mspUser.UserGuid : mspUser.UserName;
			return new UserInfoFromClaimsModel(customerTenantID, mspUser.UserGuid,
					$"{mspUserLabel} (MSP {mspUser.TenantId})",
					mspUser.Email ?? string.Empty, "MSP");
		}
		private static bool IsPrintableAndWithinMaxLength(string mspUserField) {
			// A missing name or email passes. Present values must be at most 256 characters with
			// no unprintable characters.
			if (mspUserField == null)
				return true;
			return mspUserField.Length <= 256 &&
					FormatCheckerService.HasUnprintableCharacters(mspUserField) == false;
		}
	}
}
