using System;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Вспомогательный класс для помощи в отображении шкалы прогресса
	/// </summary>
	public class ProgressHelper
	{
		private readonly int minInputValue;

		private readonly int maxInputValue;

        /// <summary>
        /// inputRange
        /// </summary>
        private readonly int inputRange;

		private int currentInputValue;

		private readonly int minOutputValue;

        private readonly int maxOutputValue;

        private readonly int outputRange;

		private int currentOutputValue;

        /// <summary>
        /// Тригер для действия над progress
        /// </summary>
		public event Action<int> OnProgress;

		/// <summary>.ctor</summary>
		/// <param name="maxInputValue">.</param>
		public ProgressHelper(int maxInputValue) : this(0, maxInputValue, 0, 100) //здесь вызывается другой метод с заранее определенными параметрами
		{
		}

		/// <summary>.ctor</summary>
		/// <param name="maxInputValue">.</param>
		/// <param name="progressCallback">.</param>
		public ProgressHelper(int maxInputValue, Action<int> progressCallback) : this(0, maxInputValue, 0, 100, progressCallback)
		{
		}

		/// <summary>.ctor</summary>
		/// <param name="minInputValue">.</param>
		/// <param name="maxInputValue">.</param>
		/// <param name="minOutputValue">.</param>
		/// <param name="maxOutputValue">.</param>
		public ProgressHelper(int minInputValue, int maxInputValue, int minOutputValue, int maxOutputValue) : this(minInputValue, maxInputValue, minOutputValue, maxOutputValue, null)
		{
		}

		/// <summary>.ctor </summary>
		/// <param name="minInputValue">.</param>
		/// <param name="maxInputValue">.</param>
		/// <param name="minOutputValue">.</param>
		/// <param name="maxOutputValue">.</param>
		/// <param name="progressCallback">.</param>
		public ProgressHelper(int minInputValue, int maxInputValue, int minOutputValue, int maxOutputValue, Action<int> progressCallback)
		{
			this.minInputValue = minInputValue;
			this.maxInputValue = maxInputValue;
			inputRange = maxInputValue - minInputValue;

			this.minOutputValue = minOutputValue;
			this.maxOutputValue = maxOutputValue;
			outputRange = maxOutputValue - minOutputValue;

			if (progressCallback != null)
			{
				OnProgress += progressCallback;
			}

			// Raises OnProgress from the constructor only when the start maps to something other
			// than 0, the initial currentOutputValue. The callback is subscribed first so it sees
			// that event.
			SetValue(minInputValue);
		}

		/// <summary>Продвижение</summary>
		public void Proceed()
		{
			SetValue(currentInputValue + 1);
		}

		/// <summary>Продвижение</summary>
		/// <param name="amount">.</param>
		public void Proceed(int amount)
		{
			SetValue(currentInputValue + amount);
		}

        /// <summary>
        /// Определение значения
        /// </summary>
        /// <param name="value"></param>
		public void SetValue(int value)
		{
			currentInputValue = value;
			// Values are clamped, so Proceed past the end stays at maxInputValue and negative
			// amounts stop at minInputValue.
			if (currentInputValue < minInputValue)
			{
				currentInputValue = minInputValue;
			}
			if (currentInputValue > maxInputValue)
			{
				currentInputValue = maxInputValue;
			}

			// Integer mapping that multiplies before dividing. Example: input 0..200 and output
			// 0..100, value 51 gives 51*100/200 = 25. The product must fit in int. A zero input
			// range always gives minOutputValue.
			int oldOutputValue = inputRange == 0
				? minOutputValue
				: (currentInputValue - minInputValue)*outputRange/inputRange + minOutputValue;
			// Fires only when the mapped output changes, so steps within one output unit raise
			// nothing.
			if (oldOutputValue != currentOutputValue)
			{
				currentOutputValue = oldOutputValue;
				InvokeOnProgress();
			}
		}

		private void InvokeOnProgress()
		{
		    OnProgress?.Invoke(currentOutputValue);
        }

		/// <summary>Получить аккумулятор, умножаемый на определенный диапазон</summary>
		/// <param name="min">.</param>
		/// <param name="max">.</param>
		/// <returns></returns>
		public Action<int> GetSubRangeDelegate(int min, int max)
		{
			// Maps a 0..100 value into input values min..max. Example: min 200, max 400, value 50
			// gives SetValue(300).
			return value =>
			{
				//accumulating amount is from 0 to 100
				//normalize to amount from 0 to (max-min)
				SetValue(value*(max - min)/100 + min);
			};
		}
	}
}
