/*
 * Keeps a stored coin total and a separate displayed count that can differ, so the UI can lag the
 * stored value; setting coins updates both together.
 */
using UnityEngine;
using com.beltelor.LORVARELLib.Reactive;
using com.beltelor.LORVARELLib.Data;

namespace Assets.Code.Models
{
	public class GameCoinsModel
	{
		// Currency count which is displayed in UI.
		readonly IRxRef<int> viewRx;
		public IRxVal<int> rx { get { return viewRx; } }

		readonly PrefVal<int> saved;
		public readonly IRxVal<bool> rewardedAdAvailable;

		public GameCoinsModel(IRxVal<bool> rewardedAdAvailable) {
			this.rewardedAdAvailable = rewardedAdAvailable;

			saved = PrefVal.player.integer("currency-total", 0, true);
			// The display count starts equal to the stored total read at construction.
			viewRx = RxRef.a(saved.value);
		}

		/// <summary>
		/// Negative values are clamped, so setting -5 stores 0.
		/// </summary>
		public int savedCoins { get { return saved.value; } set { saved.value = Mathf.Max(value, 0); } }
		public int viewCoins { get { return viewRx.value; } set { viewRx.value = Mathf.Max(value, 0); } }
		public int coins {
			get { return savedCoins; }
			set { savedCoins = value; viewCoins = value; }
		}
	}
}
