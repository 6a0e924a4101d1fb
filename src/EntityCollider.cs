/*
 * Collects player and enemy collision circles for one round, and Collide tests every entry of one
 * type against every entry of the other type, telling both owners about each overlap. Either Add
 * overload files an entry under its type, and Collide clears all lists afterwards, so entries must
 * be added again before each Collide.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace TowerAndShooting2
{
	public class EntityCollider
	{
		public delegate Vector2 GetCenterDelegate();
		public delegate float GetRadiusDelegate();
		
		public enum CollisionEntityType
		{
			Player,
			Enemy,
		}

		public struct CollisionEntry
		{
			public CollisionEntityType type;
		    public GameEntity owner;
			public Sce.PlayStation.HighLevel.GameEngine2D.Node collider;
			public GetCenterDelegate center;
			public GetRadiusDelegate radius;
		}

		/// <summary>
		/// Indexed by the enum's integer value; the constructor makes exactly two lists, so a new
		/// enum value needs its own list or Add throws.
		/// </summary>
		private List<List<CollisionEntry>> typed_entries;
		
		public EntityCollider()
		{
			typed_entries = new List<List<CollisionEntry>> ();
			typed_entries.Add (new List<CollisionEntry>());
			typed_entries.Add (new List<CollisionEntry>());
		}
		
	    public void Add(CollisionEntityType type, GameEntity owner, Sce.PlayStation.HighLevel.GameEngine2D.Node collider, GetCenterDelegate center, GetRadiusDelegate radius)
	    {
	        CollisionEntry entry = new CollisionEntry();
	        entry.type = type;
	        entry.owner = owner;
	        entry.collider = collider;
	        entry.center = center;
	        entry.radius = radius;
	        List<CollisionEntry> list = typed_entries [(int)type];
	        list.Add (entry);
	    }
		
		public void Add(CollisionEntry entry)
		{
			List<CollisionEntry> list = typed_entries[(int)entry.type];
			list.Add(entry);
		}
		
		public void Collide()
		{
			//当たり判定
			foreach (List<CollisionEntry> a_entries in typed_entries)
			{
				// Same-type entries are never tested together. Both list orders are visited, so
				// each Player–Enemy pair is tested twice, once from each side.
				foreach (List<CollisionEntry> b_entries in typed_entries)
				{
						if (b_entries != a_entries)
						{
							for (int i = 0; i < a_entries.Count; i++)
							{
								
								GameEntity a_owner = a_entries[i].owner;
								Sce.PlayStation.HighLevel.GameEngine2D.Node a_collider = a_entries[i].collider;
								Vector2 a_center = a_entries[i].center();
								float a_radius = a_entries[i].radius();
								
								for (int j = 0; j < b_entries.Count; j++)
								{
									GameEntity b_owner = b_entries[j].owner;
									Sce.PlayStation.HighLevel.GameEngine2D.Node b_collider = b_entries[j].collider;
									if (a_owner!=b_owner)
									{
										Vector2 b_center = b_entries[j].center();
										float b_radius = b_entries[j].radius();
										float radius_sum = a_radius + b_radius;
										Vector2 v = b_center - a_center;
										// The squared distance avoids a square root, and overlap
										// is strict: radii 10 and 20 hit at distance 29 (841 <
										// 900) but not at 30.
										float len = v.LengthSquared();
										
										if (len < radius_sum*radius_sum)
										{
											a_owner.CollideTo(b_owner, b_collider);
											b_owner.CollideFrom(a_owner, a_collider);
										}
									}
								}
							}
						}
				}
			}
			
			Clear ();
		}
		
		public void Clear()
		{
			foreach (List<CollisionEntry> entries in typed_entries)
			{
				entries.Clear();
			}
		}
	}
}
