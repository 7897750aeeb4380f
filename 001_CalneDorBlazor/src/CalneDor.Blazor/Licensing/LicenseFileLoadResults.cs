namespace CalneDor.Blazor.Licensing
{
	/// <summary>
	/// Class to hold results of a file load.
	/// </summary>
	internal class LicenseFileLoadResults
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseFileLoadResults"/> class.
		/// </summary>
		internal LicenseFileLoadResults()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseFileLoadResults"/> class.
		/// </summary>
		/// <param name="license">The license.</param>
		internal LicenseFileLoadResults(License license)
		{
			this.License = license;
			this.IsLoaded = true;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is loaded.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is loaded; otherwise, <c>false</c>.
		/// </value>
		internal bool IsLoaded { get; private set; }

		/// <summary>
		/// Gets the license.
		/// </summary>
		/// <value>
		/// The license.
		/// </value>
		internal License License { get; private set; }
	}
}
