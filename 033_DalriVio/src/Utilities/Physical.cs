namespace DalriVio.Utilities
{
	/// <summary>
	/// Physical computations such as air refractive index, etc.
	/// </summary>
	public static class Physical
	{
		/// <summary>
		/// Calculates air refractive index.
		/// </summary>
		/// <param name="wavelength">Wavelength in nm.</param>
		public static double AirRefractiveIndex (double wavelength)
		{
			double wavenum2 = 1.0 / (wavelength * wavelength * 1e-14);
			// Wavenumber squared uses the wavelength in nm converted to cm.
			return 1.000064328 + 2949810 / (1.46e10 - wavenum2) + 25540 / (4.1e9 - wavenum2);
		}
	}
}
