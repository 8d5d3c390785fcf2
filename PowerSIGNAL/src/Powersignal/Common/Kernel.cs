using Android.Content.PM;
using System;

namespace PowerSIGNAL
{
	/// <summary>
	/// Bit flags: All (0x07) is the literal union of Runtime, UserInterface and Screens, so a new
	/// flag must be added to it by hand.
	/// </summary>
	[Flags]
	public enum LanguageSupport
	{
		/// <summary>
		/// Нет функционалов
		/// </summary>
		None = 0,
		/// <summary>
		/// Время исполнения
		/// </summary>
		Runtime = 0x01,
		/// <summary>
		/// Интерфейс пользователя
		/// </summary>
		UserInterface = 0x02,
		/// <summary>
		/// Интерфейс пользователя
		/// </summary>
		UI = UserInterface,
		/// <summary>
		/// Внутренных графических экрана
		/// </summary>
		Screens = 0x04,
		/// <summary>
		/// Бездисплейный вариант
		/// </summary>
		NoUI = Runtime | Screens,
		/// <summary>
		/// Диалоговый вариант
		/// </summary>
		NoScreens = Runtime | UserInterface,
		/// <summary>
		/// Всё
		/// </summary>
		All = 0x07,
	}
}
