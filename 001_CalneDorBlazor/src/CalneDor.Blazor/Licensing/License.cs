using System;
using System.Collections.Generic;

namespace CalneDor.Blazor.Licensing
{
	/// <summary>
	/// Internal collection class to hold license information.
	/// </summary>
	internal class License
	{
		/// <summary>
		/// Gets or sets the major version.
		/// </summary>
		/// <value>
		/// The major version.
		/// </value>
		public int MajorVersion { get; set; }

		/// <summary>
		/// Gets or sets the minor version.
		/// </summary>
		/// <value>
		/// The minor version.
		/// </value>
		public int MinorVersion { get; set; }

		/// <summary>
		/// Gets or sets the license expires at.
		/// </summary>
		/// <value>
		/// The license expires at.
		/// </value>
		public DateTime ExpiresAt { get; set; }

		/// <summary>
		/// Gets or sets when to refresh based on.
		/// </summary>
		/// <value>
		/// The refresh required at.
		/// </value>
		public DateTime RefreshRequiredAt { get; set; }

		/// <summary>
		/// Gets or sets when the license will be/was deprecated at.
		/// </summary>
		/// <value>
		/// The deprecated at.
		/// </value>
		public DateTime DeprecatedAt { get; set; }

		/// <summary>
		/// Gets or sets when the license will be/was retired at.
		/// </summary>
		/// <value>
		/// The retired at.
		/// </value>
		public DateTime RetiredAt { get; set; }

		/// <summary>
		/// Gets or sets the features.
		/// </summary>
		/// <value>
		/// The features.
		/// </value>
		public List<LicenseFeature> Features { get; set; } = new List<LicenseFeature>();
	}
}
