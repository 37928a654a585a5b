namespace A
{
	/// <summary>
	/// Класс с константами
	/// </summary>
	public class ElementConstants
	{
		/// <summary>
		/// Has no state. ElementOffset is static and is added when MoveTo centres an element.
		/// </summary>
		public ElementConstants()
		{
		}
        /// <summary>
        /// Смещение элементов сообщения относительно области сообщение (пикселы).
        /// </summary>
        public static int ElementOffset = 10;
	}
}
