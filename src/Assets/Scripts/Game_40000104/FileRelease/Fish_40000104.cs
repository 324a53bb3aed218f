/*
 * Drives one fish in the fish-shooting scene: it moves the fish along its waypoint list, lets the
 * player lock onto it by pressing it, fades it out during settlement, and builds the grouped
 * sub-fish that some kinds carry. InitMoveData must run once FishPointList and FishData are set,
 * and before Update moves the fish. Each frame, Update checks in this order: death, the settlement
 * fade, the global freeze, on-screen hit state, off-screen destruction, the waypoint pause, then
 * movement and rotation. State is shared with the GameUIManager_40000104 and GameManager_40000104
 * singletons, which hold the lock target, game state, freeze ID and screen resolution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game_Fish;

namespace Game_40000104
{
	public class Fish_40000104 : MonoBehaviour
	{
		[HideInInspector]
		public List<FishPoint> FishPointList;
		[HideInInspector]
		public CMD_S_FishTrace FishData;
		/// <summary>
		/// Direction, speed and remaining pause of the current path segment, all loaded by
		/// SetMoveData.
		/// </summary>
		private Vector3 MoveDirection;
		private float MoveSpeed;
		private float StopTime;
		/// <summary>
		/// Index of the waypoint the fish is heading toward.
		/// </summary>
		private int PointIndex;
		private Transform MyTransform;
		[HideInInspector]
		public bool IsCanMove;
		[HideInInspector]
		public bool IsCanSeen;
		[HideInInspector]
		public bool IsCanHit;
		public bool ISPlayBgAuodio;
		[HideInInspector]
		public uint FishStopID;
		public bool _IsDead = false;
		[HideInInspector]
		public bool WaveGo;
		public UISprite[] UISprite_Fishs;
		public UISprite[] UISprite_Shadows;
		public UISprite UISprite_FishDead;
		public GameObject MyChildObj;
		[HideInInspector]
		public GameObject GroupFish1;
		public GameObject[] GroupFish2s;
		public Transform Parent_GroupFish1;
		public Transform[] Parent_GroupFish2s;
		public float GroupFishScale = 1f;
		public float TargetFishScale = 1f;
		private string FirstSpritename = string.Empty;
		/// <summary>
		/// Per-axis movement scale derived from the screen size in Start.
		/// </summary>
		private Vector3 Speed;
		/// <summary>
		/// Squared distance to the target waypoint on the previous frame, reset to a huge value so
		/// a new segment never advances on its first frame.
		/// </summary>
		private float OldMagnitude;
		public bool IsShake;
		/// <summary>
		/// Half of the configured fish width, used to widen the off-screen destroy margin.
		/// </summary>
		private int HalfFishSize;
		[HideInInspector]
		public float DestroyFishTime;
		[HideInInspector]
		public byte GroupFishKind;
		[HideInInspector]
		public TweenAlpha Tween_Alpha;
		/// <summary>
		/// Set for kind 24, and keeps that fish's z rotation at zero.
		/// </summary>
		private bool IsCannotDown;
		/// <summary>
		/// Curve sampled over one swim-animation cycle to vary speed for IsSlect fish.
		/// </summary>
		public AnimationCurve jhjjj;
		public bool IsSlect;
		private float sudu;
		/// <summary>
		/// Length in seconds of one swim-animation cycle (frames / framesPerSecond).
		/// </summary>
		private float swimTimer;
		/// <summary>
		/// Time elapsed since the swim animation was last restarted.
		/// </summary>
		private float timertimers;
		private UISpriteAnimation fishswim;
		private UISpriteAnimation fishswim_Shadows;
		/// <summary>
		/// Alpha tweens of the sub-fish, all enabled together when settlement reaches this fish.
		/// </summary>
		public List<TweenAlpha> Fish_sub;

		private void Awake()
		{
			Tween_Alpha = GetComponent<TweenAlpha>();
			FirstSpritename = UISprite_Fishs[0].spriteName;
		}

		private void Start()
		{
			StartCoroutine(SetUISpriteAnimation());
			// Worked example: at 1440x900 the normalized vector is (0.707, 0.707), so x/y = 1 and
			// Speed becomes (1, 1.1, 0); at 1920x1080 x/y is about 1.11, giving (1.11, 1.1, 0).
			Speed = new Vector3((float)Screen.width / 1440f, (float)Screen.height / 900f, 0f).normalized;
			Speed = new Vector3(Speed.x / Speed.y, 1.1f, 0f);
		}

		private IEnumerator SetUISpriteAnimation()
		{
			// The swim animation is read only after one physics step has passed.
			yield return new WaitForFixedUpdate();
			if (IsSlect)
			{
				fishswim = UISprite_Fishs[0].GetComponent<UISpriteAnimation>();
				fishswim_Shadows = UISprite_Fishs[0].GetComponent<UISpriteAnimation>();
				// For example, 12 frames at 24 fps gives a 0.5 s cycle.
				swimTimer = (float)fishswim.frames / (float)fishswim.framesPerSecond;
			}
			else
			{
				sudu = 1f;
			}
			yield break;
		}

		public void SetFishLayer(int Layout)
		{
			MyChildObj.GetComponent<UISprite>().depth = Layout + 1;
		}

		/// <summary>
		/// Type 20 creates one sub-fish, 21 creates three and 22 creates four, from FishKindGroup1
		/// to FishKindGroup4. Any other type leaves GroupFish2s unchanged and Fish_sub empty. Each
		/// sub-fish is placed at the matching UISprite_Fishs entry, so that many sprites must
		/// exist.
		/// </summary>
		public void SetFish_sanyuan(int GroupFishType, int depth)
		{
			Fish_sub = new List<TweenAlpha>();
			switch (GroupFishType)
			{
			case 20:
				GroupFish2s = new GameObject[1];
				CreateFish_sub(depth, FishData.FishKindGroup1, 0);
				break;
			case 21:
				GroupFish2s = new GameObject[3];
				CreateFish_sub(depth, FishData.FishKindGroup1, 0);
				CreateFish_sub(depth, FishData.FishKindGroup2, 1);
				CreateFish_sub(depth, FishData.FishKindGroup3, 2);
				break;
			case 22:
				GroupFish2s = new GameObject[4];
				CreateFish_sub(depth, FishData.FishKindGroup1, 0);
				CreateFish_sub(depth, FishData.FishKindGroup2, 1);
				CreateFish_sub(depth, FishData.FishKindGroup3, 2);
				CreateFish_sub(depth, FishData.FishKindGroup4, 3);
				break;
			}
		}

		/// <summary>
		/// Instantiates the prefab at FishAssets[FishID] under Parent_GroupFish1 with its collider
		/// off, so hits reach only the container. It makes sure the prefab has a TweenAlpha, then
		/// sets up its Fish_40000104 and disables it so that copy never runs its own Update. A
		/// failure is logged with FishID, and the other sub-fish are still attempted.
		/// </summary>
		private void CreateFish_sub(int depth, byte FishID, int id)
		{
			try
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(GameUIManager_40000104.Instance.FishAssets[(int)FishID]) as GameObject;
				gameObject.transform.parent = Parent_GroupFish1;
				gameObject.transform.position = UISprite_Fishs[id].transform.position;
				gameObject.transform.localEulerAngles = Vector3.zero;
				gameObject.collider.enabled = false;
				GroupFish2s[id] = gameObject;
				TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
				if (tweenAlpha == null)
				{
					tweenAlpha = gameObject.AddComponent<TweenAlpha>();
				}
				Fish_sub.Add(tweenAlpha);
				Fish_40000104 component = gameObject.GetComponent<Fish_40000104>();
				if (component)
				{
					component.SetFishDepth(depth);
					component.GroupFishKind = FishID;
					// Kinds 8 and 9 loop their swim animation while grouped.
					if (FishID == 9 || FishID == 8)
					{
						component.UISprite_Fishs[0].GetComponent<UISpriteAnimation>().loop = true;
					}
					component.SetGroupFishScale();
					component.enabled = false;
				}
			}
			catch
			{
				UnityEngine.Debug.LogError("生成组合鱼出错！" + FishID);
			}
		}

		/// <summary>
		/// NGUI calls this on both press and release. A press that is allowed to lock a hittable
		/// fish outside settlement sends a lock request when this fish is not already the target,
		/// and starts firing 0.2 s later. Pressing the current target sets IsPressMouse directly. A
		/// release, or a press while locking is off, cancels the pending start and mirrors isPress
		/// into IsPressMouse, unless auto-shooting is on.
		/// </summary>
		private void OnPress(bool isPress)
		{
			if (GameUIManager_40000104.Instance.IsCanLockFish && isPress)
			{
				if (GameManager_40000104.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit)
				{
					if (!Equals(GameUIManager_40000104.Instance.MyPlayerGroup.FollowTargetFish))
					{
						GameUIManager_40000104.Instance.Send_LockFish(true, FishData.dwFishID, this);
						StartCoroutine("LockFishAndShoop");
					}
					else if (!GameUIManager_40000104.Instance.IsAutoShot)
					{
						GameUIManager_40000104.Instance.IsPressMouse = isPress;
					}
				}
			}
			else
			{
				// Stopping by name works because the coroutine was started by name.
				StopCoroutine("LockFishAndShoop");
				if (!GameUIManager_40000104.Instance.IsAutoShot)
				{
					GameUIManager_40000104.Instance.IsPressMouse = isPress;
				}
			}
		}

		private IEnumerator LockFishAndShoop()
		{
			yield return new WaitForSeconds(0.2f);
			if (!GameUIManager_40000104.Instance.IsAutoShot)
			{
				GameUIManager_40000104.Instance.IsPressMouse = true;
			}
			yield break;
		}

		/// <summary>
		/// Needs at least two waypoints. It loads the first segment, faces the fish along it, and
		/// clears the hit and visibility flags until Update re-evaluates them.
		/// </summary>
		public void InitMoveData()
		{
			try
			{
				MyTransform = base.transform;
				PointIndex = 0;
				SetMoveData();
				float fishRotateAngle = GetFishRotateAngle(MoveDirection, GameUIManager_40000104.Instance.Parent_FirstUI);
				MyTransform.localEulerAngles = new Vector3(fishRotateAngle, 90f, 0f);
				HalfFishSize = GetHalfFishSize();
				WaveGo = false;
				IsCanMove = true;
				IsCanHit = false;
				_IsDead = false;
				// IsCanSeen stays false until the fish first enters the extended bounds, so a fish
				// spawned off-screen is not destroyed at once.
				IsCanSeen = false;
				// Only kinds up to 30 get their collider re-enabled here.
				if (FishData.btFishKind <= 30 && (bool)base.collider)
				{
					base.collider.enabled = true;
				}
				if (IsSpecailFish(FishData.btFishKind))
				{
					IsCannotDown = true;
				}
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(ex.Message);
			}
		}

		/// <summary>
		/// Returns true only when FishData.btFishKind is 24.
		/// </summary>
		public bool IsSpecailFish(int fishKind)
		{
			if (FishData.btFishKind == 24)
			{
				return true;
			}
			return false;
		}

		public void SetFishDepth(int depth)
		{
			// Sprite b gets depth − b, so later sprites draw below earlier ones; depth 50 with
			// three sprites gives 50, 49 and 48.
			for (byte b = 0; b < UISprite_Fishs.Length; b = (byte)(b + 1))
			{
				if (b == 0 && Parent_GroupFish1 != null)
				{
					UISprite_Fishs[b].depth = depth - b;
				}
				else if (UISprite_Fishs[b] != null)
				{
					UISprite_Fishs[b].depth = depth - b;
				}
			}
			if (UISprite_FishDead != null)
			{
				UISprite_FishDead.depth = depth;
			}
		}

		public void ShowOrHideShadow(bool isShow)
		{
		}

		public void SetGroupFishScale()
		{
			base.transform.localScale = new Vector3(1f, GroupFishScale, GroupFishScale);
		}

		public void SetTargetFishScale()
		{
			base.transform.localScale = new Vector3(1f, TargetFishScale, TargetFishScale);
		}

		public Vector3 GetFishLocalPosition()
		{
			if (MyTransform != null)
			{
				// Gives the position in Parent_FirstUI space, which Update compares against the
				// water wave's x.
				return GameUIManager_40000104.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
			}
			return GameUIManager_40000104.Instance.Parent_FirstUI.InverseTransformPoint(base.transform.position);
		}

		public void SetRedFish()
		{
			UISprite_Fishs[0].color = new Color(255f, 0f, 0f);
		}

		private void SetMoveData()
		{
			// Needs PointIndex + 1 < Count. Direction runs from the current point to the next one,
			// and speed and pause come from the current point. Advancing the index then makes the
			// next point the target.
			MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
			MoveSpeed = FishPointList[PointIndex].MoveSpeed;
			StopTime = FishPointList[PointIndex].StopTime;
			PointIndex++;
			OldMagnitude = 900000000f;
		}

		/// <summary>
		/// Takes the unsigned angle to the parent's right and negates it when the direction has an
		/// upward component. Up gives −90, down gives 90, right gives 0.
		/// </summary>
		public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
		{
			float num = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
			float num2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
			if ((double)num2 < 90.0)
			{
				num = 0f - num;
			}
			return num;
		}

		public bool IsDead
		{
			get
			{
				return _IsDead;
			}
			// Setting true disables the collider and hitting. Setting false only clears the flag.
			// Errors are caught and logged.
			set
			{
				try
				{
					_IsDead = value;
					if (_IsDead)
					{
						if (collider == null)
						{
							UnityEngine.Debug.LogError("  collider == null");
						}
						collider.enabled = false;
						IsCanHit = false;
					}
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogError(ex.Message);
				}
			}
		}

		/// <summary>
		/// Kinds above 30 return 0. Kinds 20 and 30 use their first group kind's width. The table
		/// is indexed by kind − 1, so a width of 120 gives 60.
		/// </summary>
		private int GetHalfFishSize()
		{
			if (FishData.btFishKind > 30)
			{
				return 0;
			}
			if (FishData.btFishKind == 20 || FishData.btFishKind == 30)
			{
				return GameManager_40000104.Instance.ConfigData.fishTypeBaseMul[FishData.FishKindGroup1 - 1].nFishWidth / 2;
			}
			return GameManager_40000104.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
		}

		/// <summary>
		/// Counts DestroyFishTime down about once per frame, and starts the fade tween once when
		/// 0.15 s or less remains; WaveGo guards that single start.
		/// </summary>
		public IEnumerator DestryFish_PlayTween()
		{
			while (DestroyFishTime > 0f)
			{
				DestroyFishTime -= Time.deltaTime;
				if (DestroyFishTime <= 0.15f && !WaveGo)
				{
					WaveGo = true;
					if (Tween_Alpha != null)
					{
						Tween_Alpha.enabled = true;
					}
				}
				yield return new WaitForSeconds(Time.deltaTime);
			}
			yield break;
		}

		private void Update()
		{
			if (_IsDead)
			{
				return;
			}
			Vector3 fishLocalPosition = GetFishLocalPosition();
			// During settlement, once the fish's x reaches the water wave's x, everything fades
			// and the collider is disabled. WaveGo makes this run once, and movement continues
			// afterwards.
			if (GameManager_40000104.Instance.CurrentGameState == GameState.GameState_Jiesuan && fishLocalPosition.x >= GameUIManager_40000104.Instance.Trans_WaterWave.localPosition.x && !WaveGo)
			{
				if (Fish_sub != null)
				{
					foreach (TweenAlpha item in Fish_sub)
					{
						item.enabled = true;
					}
				}
				if (FishData.btFishKind == 24)
				{
					UILabel component = base.transform.FindChild("Label_Base").GetComponent<UILabel>();
					component.gameObject.SetActive(false);
				}
				if (FishData.btFishKind == 27)
				{
					UILabel component2 = UISprite_Fishs[0].transform.FindChild("Label_Base").GetComponent<UILabel>();
					if ((bool)component2)
					{
						TweenAlpha tweenAlpha = component2.GetComponent<TweenAlpha>();
						if (tweenAlpha != null)
						{
							tweenAlpha.enabled = true;
						}
						else
						{
							tweenAlpha = component2.gameObject.AddComponent<TweenAlpha>();
							tweenAlpha.from = 1f;
							tweenAlpha.to = 0f;
							tweenAlpha.style = UITweener.Style.Once;
							tweenAlpha.duration = 0.6f;
							tweenAlpha.enabled = true;
						}
					}
				}
				// Each sprite of a multi-sprite fish fades over 0.6 s, and a tween is added where
				// one is missing.
				if (UISprite_Fishs.Length > 1)
				{
					UISprite[] uISprite_Fishs = UISprite_Fishs;
					foreach (UISprite uISprite in uISprite_Fishs)
					{
						TweenAlpha tweenAlpha2 = uISprite.GetComponent<TweenAlpha>();
						if (tweenAlpha2 != null)
						{
							tweenAlpha2.enabled = true;
						}
						else
						{
							tweenAlpha2 = uISprite.gameObject.AddComponent<TweenAlpha>();
							tweenAlpha2.from = 1f;
							tweenAlpha2.to = 0f;
							tweenAlpha2.style = UITweener.Style.Once;
							tweenAlpha2.duration = 0.6f;
							tweenAlpha2.enabled = true;
						}
					}
				}
				if (Tween_Alpha != null)
				{
					Tween_Alpha.enabled = true;
				}
				base.collider.enabled = false;
				WaveGo = true;
			}
			// While the freeze timer runs, fish whose FishStopID matches the manager's skip all
			// further updating.
			if (GameUIManager_40000104.Instance.FishStopTime > 0f && FishStopID == GameUIManager_40000104.Instance.FishStopID)
			{
				return;
			}
			// Outside the half-resolution rectangle the fish cannot be hit, and it is unlocked if
			// it was this player's target.
			if (base.transform.localPosition.x > (float)GameManager_40000104.Instance.ResolutionWidth / 2f || base.transform.localPosition.x < (float)(-GameManager_40000104.Instance.ResolutionWidth) / 2f || base.transform.localPosition.y > (float)GameManager_40000104.Instance.ResolutionHeigth / 2f || base.transform.localPosition.y < (float)(-GameManager_40000104.Instance.ResolutionHeigth) / 2f)
			{
				if (Equals(GameUIManager_40000104.Instance.MyPlayerGroup.FollowTargetFish))
				{
					GameUIManager_40000104.Instance.Send_LockFish(false, FishData.dwFishID, null);
				}
				IsCanHit = false;
			}
			else
			{
				// ISPlayBgAuodio makes this fire once per fish. The first kind-24 fish on screen,
				// when the count is 0 or less, starts the boss music; later ones only raise the
				// count.
				if (FishData.btFishKind == 24 && ISPlayBgAuodio)
				{
					ISPlayBgAuodio = false;
					if (GameUIManager_40000104.Instance.WuKon_Num <= 0)
					{
						GameUIManager_40000104.Instance.WuKon_Num = 1;
						StartCoroutine(playerBgmuz());
					}
					else
					{
						GameUIManager_40000104.Instance.WuKon_Num++;
					}
					UnityEngine.Debug.LogWarning("悟空数量：" + GameUIManager_40000104.Instance.WuKon_Num);
				}
				IsCanHit = true;
			}
			// Worked example: a width of 1280 with HalfFishSize 60 gives 640 + 60 + 40 = 740.
			float num = (float)GameManager_40000104.Instance.ResolutionWidth / 2f + (float)HalfFishSize + 40f;
			float num2 = (float)GameManager_40000104.Instance.ResolutionHeigth / 2f + (float)HalfFishSize + 40f;
			bool flag = false;
			if (base.transform.localPosition.x > num || base.transform.localPosition.x < -num || base.transform.localPosition.y > num2 || base.transform.localPosition.y < -num2)
			{
				flag = true;
			}
			if (flag)
			{
				// A fish that was seen and then leaves the extended bounds is destroyed, except
				// kind 101. During settlement, a fish outside the bounds simply stops updating.
				// Outside settlement, an unseen fish keeps moving inward.
				if (IsCanSeen && FishData.btFishKind != 101)
				{
					GameUIManager_40000104.Instance.DestroyFish(this, 0f);
					return;
				}
				if (GameManager_40000104.Instance.CurrentGameState == GameState.GameState_Jiesuan)
				{
					return;
				}
			}
			else if (!IsCanSeen)
			{
				IsCanSeen = true;
			}
			// The pause at a waypoint counts down before any movement happens.
			if (StopTime > 0f)
			{
				StopTime -= Time.deltaTime;
			}
			else
			{
				if (!IsCanMove)
				{
					return;
				}
				// Waypoints are in parent-local space. Once the distance grows (for example 400,
				// 100, 25, then 36), the fish has passed its target and moves on to the next
				// segment. At the last point it keeps its last direction.
				float sqrMagnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
				if (OldMagnitude - sqrMagnitude < 0f && PointIndex < FishPointList.Count - 1)
				{
					SetMoveData();
				}
				else
				{
					OldMagnitude = sqrMagnitude;
				}
				Vector3 vector;
				// Kind 101 snaps to its direction. Others turn gradually: at 60 fps the factor is
				// about 0.067 per frame.
				if (FishData.btFishKind == 101)
				{
					vector = MoveDirection;
				}
				else
				{
					vector = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4f);
				}
				Vector3 scaled = new Vector3(vector.x * Speed.x, vector.y * Speed.y, vector.z);
				// While the swim animation plays, speed follows the curve over the cycle ×1.5 in
				// self space. When the animation stops, it restarts with the timer reset, and the
				// fish does not move that frame.
				if (IsSlect && (bool)fishswim)
				{
					if (fishswim.isPlaying)
					{
						timertimers += Time.deltaTime;
						sudu = jhjjj.Evaluate(timertimers / swimTimer) * 1.5f;
						MyTransform.Translate(sudu * Time.deltaTime * MoveSpeed * scaled);
					}
					else
					{
						fishswim.Play();
						timertimers = 0f;
					}
				}
				else
				{
					MyTransform.Translate(Time.deltaTime * MoveSpeed * scaled, Space.World);
				}
				float fishRotateAngle = GetFishRotateAngle(vector, GameUIManager_40000104.Instance.Parent_FirstUI);
				MyTransform.localEulerAngles = new Vector3(fishRotateAngle, 90f, 0f);
				// Kind 24 keeps z at zero, and its Label_Base is counter-rotated by the fish's y
				// angle.
				if (IsCannotDown && MyTransform.localEulerAngles.z != 0f)
				{
					MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y, 0f);
					if (FishData.btFishKind == 24)
					{
						UILabel component3 = base.transform.FindChild("Label_Base").GetComponent<UILabel>();
						if ((bool)component3)
						{
							component3.transform.localEulerAngles = new Vector3(0f, 0f - MyTransform.localEulerAngles.y, 0f);
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the boss clip from the current room's asset bundle and plays it as background
		/// music at the configured volume. Unload(false) frees the bundle but keeps the loaded
		/// clip.
		/// </summary>
		private IEnumerator playerBgmuz()
		{
			WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/BackGround/BOSS.u3d"));
			yield return assets;
			AudioClip assets2 = assets.assetBundle.mainAsset as AudioClip;
			GameUIManager_40000104.Instance.Audio_GameBG.clip = assets2;
			GameUIManager_40000104.Instance.Audio_GameBG.volume = GameSet.BGMusicVolume;
			GameUIManager_40000104.Instance.Audio_GameBG.Play();
			assets.assetBundle.Unload(false);
			UnityEngine.Debug.LogWarning("播放悟空出场声音");
			yield break;
		}
	}
}
