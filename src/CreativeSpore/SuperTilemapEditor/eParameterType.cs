namespace CreativeSpore.SuperTilemapEditor
{
	/// <summary>
	/// Animator controller parameter type
	/// </summary>
	public enum eParameterType
	{
		/// <summary>
		/// None is zero, the default for an unset parameter type.
		/// </summary>
		None = 0,
		Bool = 1,
		Int = 2,
		Float = 3,
		Object = 4,
		String = 5
	};
}
