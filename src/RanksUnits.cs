using UnityEngine;

/// <summary>
/// A unit's ranks: each one's badge, the bonuses it adds and the kills it takes.
/// </summary>
public class RanksUnits : MonoBehaviour {
	[System.Serializable]
	public class Ranks
	{
		public Material znak;
		public float Armor;
		public int Cage;
		public float RechargeTime;
		public float speedBullet;
		public float TimeShoot;
		public float Damage;
		public float DistanceToTarget;
		public int PercentRicochet;
		public int Kills;
	}
	public Ranks[] Rank;

	public int SetRanks (int kills) {
		int id = 0;
		for(int i = 0; i < Rank.Length; i++)
			if(kills >= Rank[i].Kills)
				id = i;
		return id;
	}
}
