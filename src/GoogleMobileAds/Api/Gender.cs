namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Gender supported by <see cref="AdRequest"/>.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Declaration order fixes the values: Unknown 0, Male 1, Female 2.
    /// </summary>
    Unknown, Male, Female
  }
}
