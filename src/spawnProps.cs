/*
 * Builds the course ahead of the player by instantiating platform, prop, disk, power-up and
 * scenery prefabs in three lanes, where lane index L maps to x = L * 3 - 3, so 0, 1 and 2 give -3,
 * 0 and 3, all placed relative to this spawner's z. Start caches the tagged controller and the
 * coinSpawn on the same object, then starts the lane coroutine, which loops forever building one
 * of fourteen obstacle patterns, and the envir coroutine, which refills side scenery from
 * control.env_counter. Each pattern grows the shared zoffset field as it places pieces, may call
 * spawnUps to drop a magnet or boost just past its end, and then waits (zoffset + 40) /
 * control.HorizontalSpeed seconds so the next pattern starts once that stretch has scrolled by.
 * Each spawned piece gets the controller reference written into its spawned or boulder component.
 * While control.boost is set, lane only polls, and duringBoost, which this class never starts
 * itself, lays a short burst of open platforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class spawnProps : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start and copied into each spawned piece; patterns read its boost,
	/// HorizontalSpeed, AirTime and rarity values at spawn time, so changes take effect from the
	/// next pattern.
	/// </summary>
	public controller control;
	/// <summary>
	/// coin.spawn coroutines are started on this MonoBehaviour, so stopping the lane coroutine does
	/// not stop coin rows that are already running.
	/// </summary>
	public coinSpawn coin;
	/// <summary>
	/// Set to woodenPropLow in Start; only its rotation is used, as the rotation for every
	/// platform, wooden prop and rock in lane and duringBoost.
	/// </summary>
	public GameObject prop;
	/// <summary>
	/// Scenery prefab that envir places on both sides; the left copies are mirrored by negating
	/// their x scale.
	/// </summary>
	public GameObject env;
	/// <summary>
	/// Height of the next instantiated piece. It is shared by every branch of lane, and each branch
	/// sets it before its first Instantiate, so a value left by an earlier pattern is never used.
	/// duringBoost declares its own local copy.
	/// </summary>
	private float ypos;
	private int[] index = { 0, -1, -1 };
	private int[] old = { -1, -1, -1 };
	/// <summary>
	/// Read only in Start, where they decide whether lane and envir start automatically; envir can
	/// also be started later through startEnv.
	/// </summary>
	public bool spawn_props, spawn_env;
	/// <summary>
	/// The prefabs that get instantiated need a spawned component (disk needs boulder), because its
	/// control field is set straight after Instantiate, and a missing component gives a
	/// NullReferenceException.
	/// </summary>
	public GameObject platformLongOpen, platformLongClosed, platformLongEntry, platformTunnelClosed, woodenProp, woodenPropLow, platformLongClosedAll, platformLongClosedLeft, platformLongClosedRight, platformTunnel, platformShortClosed, platformShortEntry, platformShortOpen, disk, rock, log, magnet, boost;
	/// <summary>
	/// Distance ahead of the spawner along z of the piece being placed in the current pattern. lane
	/// resets it to 0 on each pass, and spawnUps reads it to put power-ups 10 units past it, so
	/// patterns adjust it before and after calling spawnUps.
	/// </summary>
	private float zoffset;
	private float[] dist = { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
	/// <summary>
	/// Set when a magnet or boost is spawned. The next spawnUps call that reaches that item's check
	/// clears the flag instead of rolling, so the same item is never spawned by two spawnUps calls
	/// in a row.
	/// </summary>
	private bool magnetSpawn, boostSpawn;
	/// <summary>
	/// Time.time recorded each time envir places scenery.
	/// </summary>
	public float t;

	// Use this for initialization
	void Start()
	{
		// Throws if no active object is tagged "control" or that object has no controller, because
		// the two calls are chained without checks.
		control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
		// coinSpawn must sit on this same GameObject; every coin row in lane calls coin.spawn and
		// would throw on null.
		coin = gameObject.GetComponent<coinSpawn>();
		prop = woodenPropLow;
		// Initial height only; each lane pattern sets its own height before it instantiates
		// anything.
		ypos = 0.5f;
		if (spawn_props)
		{
			// Started by string name so that stopLane can end it with StopCoroutine("lane");
			// Unity's string overload only stops coroutines that were started by name.
			StartCoroutine("lane");
		}

		if (spawn_env)
		{
			// Also started by name, so stopEnv can stop it and startEnv can restart it.
			StartCoroutine("envir");
		}
	}

	public void stopEnv()
	{
		// Stops all envir instances started by name; scenery that is already spawned stays in
		// place.
		StopCoroutine("envir");
	}

	public void startEnv()
	{
		// Starts a fresh envir, which repeats the opening four-piece layout unless control.boost
		// is set. Calling this while envir is running adds a second instance, since nothing here
		// checks for one.
		StartCoroutine("envir");
	}

	public void stopLane()
	{
		// Only the lane loop stops; pieces already placed and coin coroutines already started are
		// unaffected.
		StopCoroutine("lane");
	}

	/// <summary>
	/// Lays four rounds of open platforms at height 2.05, 0.35 s apart after a 0.2 s delay. Each
	/// round places one platform at the spawner's z in a random lane and, with a one-in-two chance,
	/// a second one 7 units further on. Two more then land at z + 70 and z + 99. The local ypos and
	/// int zoffset shadow the fields, so the values lane uses are left untouched.
	/// </summary>
	public IEnumerator duringBoost()
	{
		int i = 0;
		int lane = 0;
		float ypos = 2.05f;
		int zoffset = 0;
		yield return new WaitForSeconds(0.2f);
		while (i < 4)
		{
			zoffset = 0;
			// Range with int bounds excludes the upper bound, so this gives lanes 0 to 2 and x of
			// -3, 0 or 3.
			lane = UnityEngine.Random.Range(0, 3);
			GameObject temp = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
			temp.GetComponent<spawned>().control = control;
			int n = UnityEngine.Random.Range(0, 2);  //never spawn on top of 2nd lane for long fast and lane switches
			if (n == 0)
			{
				zoffset += 7;
				// The follow-up platform avoids the first one's lane: from a side lane (0 or 2) it
				// goes to the middle at x = 0, and from the middle it goes to a random side.
				if (lane == 0)
				{
					temp = Instantiate(platformLongOpen, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
				}
				else if (lane == 1)
				{
					// lane is reused here as a coin flip: 0 picks x = -3 and 1 picks x = 3.
					lane = UnityEngine.Random.Range(0, 2);
					if (lane == 0)
					{
						temp = Instantiate(platformLongOpen, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					else
					{
						temp = Instantiate(platformLongOpen, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
				}
				else
				{
					temp = Instantiate(platformLongOpen, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
				}
			}
			i++;
			yield return new WaitForSeconds(0.35f);

		}

		// After the four rounds these two far platforms are placed back to back with no wait, in
		// independent random lanes.
		lane = UnityEngine.Random.Range(0, 3);
		GameObject temp2 = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + 70), prop.transform.rotation);
		temp2.GetComponent<spawned>().control = control;

		lane = UnityEngine.Random.Range(0, 3);
		temp2 = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + 99), prop.transform.rotation);
		temp2.GetComponent<spawned>().control = control;
	}

	/// <summary>
	/// Tries to drop one power-up, magnet first and then boost, at height 2 and 10 units past the
	/// current zoffset, in a random lane other than excl and excl2. It returns 1 if it placed one
	/// and 0 otherwise, and callers use that to lengthen or shorten the gap before the next
	/// pattern. The default -1 matches no lane. Two parameters can exclude at most two lanes, so
	/// the retry loop always has a lane to land on.
	/// </summary>
	int spawnUps(int excl = -1, int excl2 = -1)
	{
		float rand = 0, st;
		if (!magnetSpawn)  //magnet spawn
		{
			// Only a draw of exactly 0 spawns a magnet, so a larger magnetRarity makes magnets
			// rarer; with an int magnetRarity the chance is one in magnetRarity, because the upper
			// bound is excluded.
			rand = UnityEngine.Random.Range(0, control.magnetRarity);
			if (rand == 0)
			{
				do
				{
					// Redraws until the lane differs from both exclusions; for example, excl = 1
					// leaves only 0 or 2, giving x = -3 or 3.
					st = UnityEngine.Random.Range(0, 3);
				} while (excl == st || excl2 == st);
				// st is a float holding a whole lane number, so st * 3 - 3 still lands on -3, 0 or
				// 3.
				GameObject temp = Instantiate(magnet, new Vector3(st * 3 - 3, 2, transform.position.z + zoffset + 10), magnet.transform.rotation);
				temp.GetComponent<spawned>().control = control;
				magnetSpawn = true;
				// Returning here skips the boost roll, so one call yields at most one power-up.
				return 1;
			}
		}
		else
		{
			// A magnet on the previous call blocks one roll: this call only clears the flag and
			// goes on to the boost check.
			magnetSpawn = false;
		}

		if (!boostSpawn && !magnetSpawn)  //boost spawn
		{
			// Same exactly-zero rule as the magnet roll, scaled by control.boostRarity.
			rand = UnityEngine.Random.Range(0, control.boostRarity);
			if (rand == 0)
			{
				do
				{
					st = UnityEngine.Random.Range(0, 3);
				} while (excl == st || excl2 == st);
				GameObject temp = Instantiate(boost, new Vector3(st * 3 - 3, 2, transform.position.z + zoffset + 10), magnet.transform.rotation);
				temp.GetComponent<spawned>().control = control;
				boostSpawn = true;
				return 1;
			}
		}
		else
		{
			// Clearing instead of rolling keeps boosts off two consecutive calls.
			boostSpawn = false;
		}
		return 0;
	}

	/// <summary>
	/// Places side scenery: an opening layout of four pieces, then a new right/left pair whenever
	/// control.env_counter is below 4. It only ever raises env_counter itself, because nothing in
	/// this class lowers it. Between checks it sleeps either the travel time for 205 units or 1 s.
	/// </summary>
	public IEnumerator envir()
	{
		// Waits one physics step before reading control.boost and control.HorizontalSpeed.
		yield return new WaitForFixedUpdate();
		// Skipped while boosting, in which case the loop below alone decides from env_counter's
		// current value.
		if (!control.boost)
		{
			// Right side at x = +4.17 on z 15 and 225.5, and left side mirrored on z -25 and
			// 180.5, all at height 4.15.
			GameObject temp = Instantiate(env, new Vector3(4.171403f, 4.15f, 15f), env.transform.rotation);
			temp.GetComponent<spawned>().control = control;
			temp = Instantiate(env, new Vector3(-4.171403f, 4.15f, -25f), env.transform.rotation);
			// Negating the x scale mirrors the copy for the left side while keeping the prefab's y
			// and z scale.
			temp.transform.localScale = new Vector3(-temp.transform.localScale.x, temp.transform.localScale.y, temp.transform.localScale.z);
			temp.GetComponent<spawned>().control = control;
			temp = Instantiate(env, new Vector3(4.171403f, 4.15f, 225.5f), env.transform.rotation);
			temp.GetComponent<spawned>().control = control;
			temp = Instantiate(env, new Vector3(-4.171403f, 4.15f, 180.5f), env.transform.rotation);
			temp.transform.localScale = new Vector3(-temp.transform.localScale.x, temp.transform.localScale.y, temp.transform.localScale.z);
			temp.GetComponent<spawned>().control = control;
			// Records four pieces as present; the loop only refills when this falls below 4.
			control.env_counter = 4;
			t = Time.time;
			// Approximate travel time over 205 units at speed HorizontalSpeed before the next check. For
			// example, HorizontalSpeed = 20 gives about 10 s.
			yield return new WaitForSeconds(205 / control.HorizontalSpeed);
		}
		while (true)
		{
			// A refill places the same far pair as the opening layout's last two pieces and adds
			// 2. For example, a counter of 2 goes to 4 and stops further refills, while a counter
			// of 1 goes to 3 and gets another pair after the next wait.
			if (control.env_counter < 4)
			{
				GameObject temp = Instantiate(env, new Vector3(4.171403f, 4.15f, 225.5f), env.transform.rotation);
				temp.GetComponent<spawned>().control = control;
				temp = Instantiate(env, new Vector3(-4.171403f, 4.15f, 180.5f), env.transform.rotation);
				temp.transform.localScale = new Vector3(-temp.transform.localScale.x, temp.transform.localScale.y, temp.transform.localScale.z);
				temp.GetComponent<spawned>().control = control;
				control.env_counter += 2;
				t = Time.time;
				// Same travel-time wait as the opening layout, counted from each refill.
				yield return new WaitForSeconds(205 / control.HorizontalSpeed);
			}
			else
			{
				// Polls once a second until the counter drops.
				yield return new WaitForSeconds(1);
			}

		}
	}

	/// <summary>
	/// Main obstacle loop. Each pass draws a pattern number n from 0 to 13 and a lane, builds that
	/// pattern ahead of the spawner with zoffset as the running distance, then sleeps (zoffset +
	/// 40) / control.HorizontalSpeed. It runs until stopLane is called or the object is destroyed.
	/// </summary>
	public IEnumerator lane()
	{
		yield return new WaitForSeconds(0.1f);
		int lane = 0;
		while (true)
		{
			int n = UnityEngine.Random.Range(0, 14);
			// zoffset must restart at 0 because every pattern's pieces, and spawnUps' positions,
			// are measured from the spawner's current z.
			zoffset = 0;
			lane = UnityEngine.Random.Range(0, 3);
			// n and lane are drawn even while boosting and then discarded; boosting takes the 0.4
			// s polling branch at the end.
			if (!control.boost)
			{
				if (n == 0) //platform entry + closed + disks
				{
					StartCoroutine(coin.spawn(5f, 12f, lane, true, 13));  //coin - spawn dynamic movement
					ypos = 2.05f;
					GameObject temp = Instantiate(platformLongEntry, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// The gap grows with speed times control.AirTime. For example, HorizontalSpeed = 20 and AirTime = 0.5
					// give 15 + 10 = 25 units.
					zoffset += 15f + control.HorizontalSpeed * control.AirTime;
					temp = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// Disk height is 4.36 when the platform is in lane 0 and 4.5 otherwise.
					if (lane == 0)
					{
						ypos = 4.36f;
						// Disks go in the two lanes other than the platform lane. Each pair is 15
						// units apart, and each disk gets its own speed above HorizontalSpeed so they stagger.
						temp = Instantiate(disk, new Vector3(0, ypos, transform.position.z + zoffset + 25), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 22;
						temp = Instantiate(disk, new Vector3(3, ypos, transform.position.z + zoffset + 25), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 20;
						temp = Instantiate(disk, new Vector3(3, ypos, transform.position.z + zoffset + 40), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 12;
						temp = Instantiate(disk, new Vector3(0, ypos, transform.position.z + zoffset + 40), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 10;
					}
					else if (lane == 1)
					{
						ypos = 4.5f;
						temp = Instantiate(disk, new Vector3(3, ypos, transform.position.z + zoffset + 25), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 22;
						temp = Instantiate(disk, new Vector3(-3, ypos, transform.position.z + zoffset + 25), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 20;
						temp = Instantiate(disk, new Vector3(-3, ypos, transform.position.z + zoffset + 40), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 12;
						temp = Instantiate(disk, new Vector3(3, ypos, transform.position.z + zoffset + 40), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 10;
					}
					else if (lane == 2)
					{
						ypos = 4.5f;
						temp = Instantiate(disk, new Vector3(0, ypos, transform.position.z + zoffset + 25), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 22;
						temp = Instantiate(disk, new Vector3(-3, ypos, transform.position.z + zoffset + 25), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 20;
						temp = Instantiate(disk, new Vector3(-3, ypos, transform.position.z + zoffset + 40), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 12;
						temp = Instantiate(disk, new Vector3(0, ypos, transform.position.z + zoffset + 40), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 10;
					}
					ypos = 2.05f;
					// Range(0, 6) excludes 6, and values 2 and 5 skip this step, so there is a
					// four-in-six chance of the extra platform, with its coin row given zoffset +
					// 10.
					n = UnityEngine.Random.Range(0, 6);
					if (n != 2 && n != 5)
					{
						StartCoroutine(coin.spawn(5f, zoffset + 10, lane, true, 13));
						// Each extra step adds 13 plus the jump reach; with HorizontalSpeed 20 and
						// AirTime 0.5 the platforms sit at 25, 48 and 71, which gives a wait of
						// 111 / 20 = 5.55 s.
						zoffset += 13f + control.HorizontalSpeed * control.AirTime;
						temp = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					// An independent four-in-six chance of a high wooden prop at height 2.5 one
					// more step further on, with its own coin row.
					n = UnityEngine.Random.Range(0, 6);  //short prop
					if (n != 2 && n != 5)
					{
						zoffset += 13f + control.HorizontalSpeed * control.AirTime;
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						StartCoroutine(coin.spawn(1.6f, zoffset, lane, false, 5));  //coin - spawn dynamic movement
					}

					// Wait time equals the pattern length plus 40 units, divided by speed. For
					// example, zoffset 60 and HorizontalSpeed 20 give 5 s.
					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 1)  //tunnel entry + closed + tunnel exit
				{
					// st picks the entry lane: the middle lane (1) when the pattern lane is a side
					// lane, otherwise a random side (0 or 2), so the entry never shares the closed
					// section's lane.
					float st = 1;
					if (lane == 1)
					{
						if (UnityEngine.Random.Range(0, 2) != 0) st = 2;
						else st = 0;
					}
					StartCoroutine(coin.spawn(5f, 36, lane, true, 13));  //coin - spawn dynamic movement
					ypos = 2.05f;
					GameObject temp = Instantiate(platformLongEntry, new Vector3(st * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 10;
					temp = Instantiate(platformLongClosed, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 15;
					temp = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// The high prop goes in the lane opposite the entry side, 10 units past the
					// open platform: lane 0 puts it at x = 3, lane 2 at x = -3, and for lane 1
					// (-st + 2) mirrors st, so st = 0 gives lane 2.
					if (lane == 0)
					{
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3(3, ypos, transform.position.z + zoffset + 10), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					else if (lane == 1)
					{
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3((-st + 2) * 3 - 3, ypos, transform.position.z + zoffset + 10), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					else if (lane == 2)
					{
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3(-3, ypos, transform.position.z + zoffset + 10), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					// Trace with HorizontalSpeed 20 and AirTime 0.5: closed at 10, open at 25,
					// prop at 35, open at 48; the +1 makes 49, so a power-up lands at 59, and the
					// final 63 gives a wait of 103 / 20 = 5.15 s.
					zoffset += 13 + control.HorizontalSpeed * control.AirTime;
					ypos = 2.05f;
					temp = Instantiate(platformLongOpen, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 1;
					// Passing lane keeps the power-up out of this pattern's lane; the return value
					// is ignored here and the spacing stays fixed.
					spawnUps(lane);
					zoffset += 14;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 2)  //tunnel
				{
					// zoffset is still 0 here, so this coin row receives -5.
					StartCoroutine(coin.spawn(2f, zoffset - 5, lane, false, 10));  //coin - spawn dynamic movement
					ypos = 2.05f;
					GameObject temp = Instantiate(platformTunnelClosed, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 22;
					StartCoroutine(coin.spawn(1.6f, zoffset, lane, false, 5));  //coin - spawn dynamic movement
					// A tunnel in a side lane gets a rock at height 2.05 in the opposite side
					// lane, 7 units in (22 - 15); a tunnel in the middle lane gets none.
					if (lane == 0)  //low props inside tunnel
					{
						temp = Instantiate(rock, new Vector3(3, ypos, transform.position.z + zoffset - 15), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					else if (lane == 2)
					{
						temp = Instantiate(rock, new Vector3(-3, ypos, transform.position.z + zoffset - 15), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					ypos = 2.5f;
					temp = Instantiate(woodenProp, new Vector3(lane * 3 - 3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 10;
					// The power-up lands at 42; the gap then ends at 40 if one spawned or at 22 if
					// not, so the wait covers 80 or 62 units, 4 s or 3.1 s at speed 20.
					int st = spawnUps();
					if (st == 1) zoffset += 8;
					else zoffset -= 10;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 3)  //both all closed
				{
					ypos = 2.05f;
					// Closed platforms on both sides at z 0, one side repeated at 16, and the
					// middle closed at 26; the wait covers 66 units.
					GameObject temp = Instantiate(platformLongClosedAll, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongClosedAll, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 16;
					// 0 repeats the right side (x = 3) and 1 the left side (x = -3).
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						temp = Instantiate(platformLongClosedAll, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						zoffset += 10;
					}
					else  //1
					{
						temp = Instantiate(platformLongClosedAll, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						zoffset += 10;
					}
					temp = Instantiate(platformLongClosedAll, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 4)  //split tunnel
				{
					// This pattern ignores the drawn lane; its coins always go to the middle lane
					// (1).
					StartCoroutine(coin.spawn(5f, 16f, 1, false, 18));  //coin - spawn dynamic movement
					ypos = 2.05f;
					GameObject temp = Instantiate(platformLongEntry, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 5;
					temp = Instantiate(platformLongClosed, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongClosed, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 10;
					// The middle section at 15 is the ClosedLeft or the ClosedRight variant with
					// equal odds.
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						temp = Instantiate(platformLongClosedLeft, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					else  //1
					{
						temp = Instantiate(platformLongClosedRight, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					zoffset += 5;
					temp = Instantiate(platformLongOpen, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongOpen, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 12.5f;
					temp = Instantiate(platformLongOpen, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 10;
					zoffset += 10;
					// Pieces end at 32.5; after +20 the power-up sits at 62.5, and the gap ends at
					// 60.5 with a power-up or at 47.5 without one.
					int st = spawnUps();
					if (st == 1) zoffset += 8;
					else zoffset -= 5;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 5)  //prop left+right
				{
					ypos = 2.5f;
					GameObject temp = Instantiate(woodenProp, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(woodenProp, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// Low prop at height 1.5 in the middle between two high props at 2.5, all at z
					// 0.
					ypos = 1.5f;
					temp = Instantiate(woodenPropLow, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// Coin rows: 0 (one in six) fills all three lanes, 1 or 2 (two in six) fills
					// both sides, and 3 to 5 (one half) fills a single lane chosen below.
					// Throughout lane, high-prop lanes mostly get the 1.6f call with the false
					// flag, and low-prop lanes the 2f call with the true flag.
					n = UnityEngine.Random.Range(0, 6);
					if (n == 0)  //middle
					{
						StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						StartCoroutine(coin.spawn(2f, -10f, 1, true, 13));  //coin - spawn dynamic movement
						StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
					}
					else if (n == 1 || n == 2)  //right
					{
						StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
					}
					else if (n == 3 || n == 4 || n == 5)  //left or middle
					{
						// n from 0 to 3 doubles as a lane: 0 or 2 is reused as the side lane
						// number, while 1 or 3 picks the middle lane.
						n = UnityEngine.Random.Range(0, 4);
						if (n == 0 || n == 2) StartCoroutine(coin.spawn(1.6f, -5f, n, false, 10));  //coin - spawn dynamic movement
						else StartCoroutine(coin.spawn(2f, -10f, 1, true, 13));  //coin - spawn dynamic movement
					}
					zoffset += 10;
					// The power-up lands at 20; the gap then ends at 18 or 5.
					int st = spawnUps();
					if (st == 1) zoffset += 8;
					else zoffset -= 5;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 6)  //closed right + closed left + either/or, and so on
				{
					ypos = 2.05f;
					// Mirrored closed pair at z 0, repeated at 16.5, with a high or low prop in
					// the middle at 7 between them; the wait covers 56.5 units, about 2.8 s at
					// speed 20.
					GameObject temp = Instantiate(platformLongClosedRight, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongClosedLeft, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 7;
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						// The coin offset is computed after the +7, so here it is 1, and -2 in the
						// low-prop branch below.
						StartCoroutine(coin.spawn(1.6f, zoffset - 6, 1, false, 13));  //coin - spawn dynamic movement
					}
					else
					{
						ypos = 1.5f;
						temp = Instantiate(woodenPropLow, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						StartCoroutine(coin.spawn(2f, zoffset - 9, 1, true, 13));  //coin - spawn dynamic movement
					}
					zoffset += 9.5f;
					ypos = 2.05f;
					temp = Instantiate(platformLongClosedRight, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongClosedLeft, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);

				}
				else if (n == 7)  //all closed with props
				{
					ypos = 2.05f;
					GameObject temp = Instantiate(platformLongClosedAll, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// A coin flip decides which side gets the high prop and which the low one.
					// Coins then go to both lanes (one in five), only the low prop's lane (two in
					// five) or only the high prop's lane (two in five).
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 1.5f;
						temp = Instantiate(woodenPropLow, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						n = UnityEngine.Random.Range(0, 5);
						if (n == 0)
						{
							StartCoroutine(coin.spawn(2f, -10f, 2, true, 13));  //coin - spawn dynamic movement
							StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						}
						else if (n == 1 || n == 2)
						{
							StartCoroutine(coin.spawn(2f, -10f, 2, true, 13));  //coin - spawn dynamic movement
						}
						else if (n == 3 || n == 4)
						{
							StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						}
					}
					else
					{
						ypos = 2.5f;
						temp = Instantiate(woodenProp, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 1.5f;
						temp = Instantiate(woodenPropLow, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						n = UnityEngine.Random.Range(0, 5);
						if (n == 0)
						{
							StartCoroutine(coin.spawn(2f, -10, 0, true, 13));  //coin - spawn dynamic movement
							StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
						}
						else if (n == 1 || n == 2)
						{
							StartCoroutine(coin.spawn(2f, -10f, 0, true, 13));  //coin - spawn dynamic movement
						}
						else if (n == 3 || n == 4)
						{
							StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
						}
					}
					// A single-row pattern only 10 units long, so the wait covers 50 units.
					zoffset += 10;
					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);

				}
				else if (n == 8)  //split tunnel and tunnel left+right
				{
					ypos = 2.05f;
					GameObject temp = Instantiate(platformLongEntry, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 5;
					temp = Instantiate(platformLongClosed, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongClosed, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 10;
					temp = Instantiate(platformLongOpen, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 5;
					// Side-lane coins at zoffset + 11 = 31, alongside the split open platforms.
					StartCoroutine(coin.spawn(5f, zoffset + 11, 0f, true, 13));  //coin - spawn dynamic movement
					StartCoroutine(coin.spawn(5f, zoffset + 11, 2f, true, 13));  //coin - spawn dynamic movement
					temp = Instantiate(platformLongOpen, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongOpen, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 13 + control.HorizontalSpeed * control.AirTime;
					temp = Instantiate(platformLongOpen, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					temp = Instantiate(platformLongOpen, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					zoffset += 12.5f;
					zoffset += 10;
					// With HorizontalSpeed 20 and AirTime 0.5: open sides at 20 and 43, then 65.5;
					// the power-up is at 75.5, and the gap ends at 73.5 or 60.5.
					int st = spawnUps();
					if (st == 1) zoffset += 8;
					else zoffset -= 5;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 9)  //wood combos
				{
					// Same high/low side split as pattern 7 without the closed middle platform,
					// but the coin odds are reversed: two in five go only to the high prop's lane.
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						ypos = 2.5f;
						GameObject temp = Instantiate(woodenProp, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 1.5f;
						temp = Instantiate(woodenPropLow, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						n = UnityEngine.Random.Range(0, 5);
						if (n == 0)
						{
							StartCoroutine(coin.spawn(2f, -10f, 2, true, 13));  //coin - spawn dynamic movement
							StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						}
						else if (n == 1 || n == 2)
						{
							StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						}
						else if (n == 3 || n == 4)
						{
							StartCoroutine(coin.spawn(2f, -10f, 2, true, 13));  //coin - spawn dynamic movement
						}
					}
					else
					{
						ypos = 2.5f;
						GameObject temp = Instantiate(woodenProp, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 1.5f;
						temp = Instantiate(woodenPropLow, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						n = UnityEngine.Random.Range(0, 5);
						if (n == 0)
						{
							StartCoroutine(coin.spawn(2f, -10f, 0, true, 13));  //coin - spawn dynamic movement
							StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
						}
						else if (n == 1 || n == 2)
						{
							StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
						}
						else if (n == 3 || n == 4)
						{
							StartCoroutine(coin.spawn(2f, -10f, 0, true, 13));  //coin - spawn dynamic movement
						}
					}
					zoffset += 13;
					// The power-up lands at 23; the gap then ends at 21 or 10.
					int st = spawnUps();
					if (st == 1) zoffset += 8;
					else zoffset -= 3;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 10)  //left and right closed, one with low/high left/right wood (not same)
				{
					ypos = 2.05f;
					GameObject temp = Instantiate(platformLongClosedAll, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					temp.GetComponent<spawned>().control = control;
					// The first flip picks the side that holds a prop and the second its height;
					// the other side gets another closed platform.
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						n = UnityEngine.Random.Range(0, 2);
						if (n == 0)
						{
							ypos = 2.5f;
							temp = Instantiate(woodenProp, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(1.6f, -5f, 0, false, 10));  //coin - spawn dynamic movement
						}
						else
						{
							ypos = 1.5f;
							temp = Instantiate(woodenPropLow, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(2f, -7, 0, true, 13));  //coin - spawn dynamic movement
						}
						ypos = 2.05f;
						temp = Instantiate(platformLongClosedAll, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					else  //1
					{
						n = UnityEngine.Random.Range(0, 2);
						if (n == 0)
						{
							ypos = 2.5f;
							temp = Instantiate(woodenProp, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(1.6f, -5f, 2, false, 10));  //coin - spawn dynamic movement
						}
						else
						{
							ypos = 1.5f;
							temp = Instantiate(woodenPropLow, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(2f, -7, 2, true, 13));  //coin - spawn dynamic movement
						}
						ypos = 2.05f;
						temp = Instantiate(platformLongClosedAll, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
					}
					zoffset += 10;
					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 11)  //rock and rolling disks
				{
					ypos = 2f;  //for both
					// n is reused as the rock lane; this pattern does not use the loop's lane
					// value.
					n = UnityEngine.Random.Range(0, 3);//lane
					if (n == 0)
					{

						GameObject temp = Instantiate(rock, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 4.5f;
						// Disks start 38 units ahead in the two lanes without the rock, one at
						// speed + 14 and one at + 12.
						temp = Instantiate(disk, new Vector3(3, ypos, transform.position.z + zoffset + 38), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 14;
						temp = Instantiate(disk, new Vector3(0, ypos, transform.position.z + zoffset + 38), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 12;
						StartCoroutine(coin.spawn(2f, -7, 0, true, 13));  //coin - spawn dynamic movement
					}
					else if (n == 1)
					{
						GameObject temp = Instantiate(rock, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 4.5f;
						temp = Instantiate(disk, new Vector3(-3, ypos, transform.position.z + zoffset + 38), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 12;
						temp = Instantiate(disk, new Vector3(3, ypos, transform.position.z + zoffset + 38), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 14;
						StartCoroutine(coin.spawn(2f, -7, 1, true, 13));  //coin - spawn dynamic movement
					}
					else
					{
						GameObject temp = Instantiate(rock, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						ypos = 4.5f;
						temp = Instantiate(disk, new Vector3(-3, ypos, transform.position.z + zoffset + 38), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 14;
						temp = Instantiate(disk, new Vector3(0, ypos, transform.position.z + zoffset + 38), disk.transform.rotation);
						temp.GetComponent<boulder>().control = control;
						temp.GetComponent<boulder>().velocity = control.HorizontalSpeed + 12;
						StartCoroutine(coin.spawn(2f, -7, 2, true, 13));  //coin - spawn dynamic movement
					}
					zoffset += 10;
					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 12)  //platform mid width variation
				{
					// Middle prop first, then closed side platforms at 5, a closed middle platform
					// one jump later, and beside it one more closed side platform plus a prop on
					// the other side.
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						ypos = 2.5f;
						GameObject temp = Instantiate(woodenProp, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						StartCoroutine(coin.spawn(1.6f, -5f, 1, false, 10));  //coin - spawn dynamic movement
					}
					else
					{
						ypos = 1.5f;
						GameObject temp = Instantiate(woodenPropLow, new Vector3(0, ypos, transform.position.z + zoffset), prop.transform.rotation);
						temp.GetComponent<spawned>().control = control;
						StartCoroutine(coin.spawn(2f, -7, 1, true, 13));  //coin - spawn dynamic movement
					}
					zoffset += 5;
					ypos = 2.05f;
					GameObject closedPlatform = Instantiate(platformLongClosedAll, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					closedPlatform.GetComponent<spawned>().control = control;
					closedPlatform = Instantiate(platformLongClosedAll, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					closedPlatform.GetComponent<spawned>().control = control;
					// With speed 20 and AirTime 0.5 the second row sits at 28 and the pattern ends
					// at 43, which gives a wait of 83 / 20 = 4.15 s.
					zoffset += 13 + control.HorizontalSpeed * control.AirTime;
					closedPlatform = Instantiate(platformLongClosedAll, new Vector3(0f, ypos, transform.position.z + zoffset), prop.transform.rotation);
					closedPlatform.GetComponent<spawned>().control = control;
					n = UnityEngine.Random.Range(0, 2);
					if (n == 0)
					{
						closedPlatform = Instantiate(platformLongClosedAll, new Vector3(-3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
						closedPlatform.GetComponent<spawned>().control = control;
						n = UnityEngine.Random.Range(0, 2);
						if (n == 0)
						{
							ypos = 2.5f;
							GameObject temp = Instantiate(woodenProp, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							// zoffset here is the second row's distance, so this coin call gets
							// zoffset - 5 (or zoffset - 7 for low props) instead of the fixed -5
							// used for rows at z 0.
							StartCoroutine(coin.spawn(1.6f, zoffset - 5, 2, false, 10));  //coin - spawn dynamic movement
						}
						else
						{
							ypos = 1.5f;
							GameObject temp = Instantiate(woodenPropLow, new Vector3(3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(2f, zoffset - 7, 2, true, 13));  //coin - spawn dynamic movement
						}
					}
					else  //1
					{
						closedPlatform = Instantiate(platformLongClosedAll, new Vector3(3f, ypos, transform.position.z + zoffset), prop.transform.rotation);
						closedPlatform.GetComponent<spawned>().control = control;
						n = UnityEngine.Random.Range(0, 2);
						if (n == 0)
						{
							ypos = 2.5f;
							GameObject temp = Instantiate(woodenProp, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(1.6f, zoffset - 5, 0, false, 10));  //coin - spawn dynamic movement
						}
						else
						{
							ypos = 1.5f;
							GameObject temp = Instantiate(woodenPropLow, new Vector3(-3, ypos, transform.position.z + zoffset), prop.transform.rotation);
							temp.GetComponent<spawned>().control = control;
							StartCoroutine(coin.spawn(2f, zoffset - 7, 0, true, 13));  //coin - spawn dynamic movement
						}
					}
					zoffset += 15;
					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
				else if (n == 13)  //coins
				{
					// Coins only, in all three lanes at offset 0.
					StartCoroutine(coin.spawn(2f, 0f, 0, false, 10));  //coin - spawn dynamic movement
					StartCoroutine(coin.spawn(2f, 0f, 1, false, 10));  //coin - spawn dynamic movement
					StartCoroutine(coin.spawn(2f, 0f, 2, false, 10));  //coin - spawn dynamic movement
					zoffset += 25;
					// The power-up lands at 35; the gap then ends at 33 or 10, so the wait covers
					// 73 or 50 units.
					int st = spawnUps();
					if (st == 1) zoffset += 8;
					else zoffset -= 15;

					yield return new WaitForSeconds((zoffset + 40) / control.HorizontalSpeed);
				}
			}
			else
			{
				// Boost branch: nothing is placed, only a 0.4 s poll, so normal patterns resume
				// within about 0.4 s of control.boost clearing.
				yield return new WaitForSeconds(0.4f);
			}
		}
	}
}
