/*
 * Drives one hero each frame: the state controller updates first, Controller2D then moves by the
 * velocity kept in HeroStats, and the looping Spine animation follows the current move state. The
 * Hero hooks for damage, stats and upgrades are forwarded to HeroStats and the state controller. A
 * DOTween sequence plays a blink every few seconds, and the hero stays in Hero.All while enabled.
 */
using System;
using DG.Tweening;
using Spine;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
[RequireComponent(typeof(Jalleren.HeroStateControler))]
[RequireComponent(typeof(Controller2D))]
public class HeroController : Hero
{
	[Header("References")]
	public SkeletonAnimation skeletonAnimation;

	public Transform graphicks;

	public PlayerInputMaper input;

	[SpineAnimation("", "skeletonAnimation"), Header("Animations")]
	public string playerHitAnim;

	[SpineAnimation("", "skeletonAnimation")]
	public string heroBlinkAnim;

	[SpineAnimation("", "skeletonAnimation")]
	public string gunSetupAnim;

	[SpineAnimation("", "skeletonAnimation")]
	public string gunIdleAnim;

	public AudioClip hitClip;

	private Controller2D controller;

	private Jalleren.HeroStats heroStats;

	private Jalleren.HeroStateControler stateController;

	private SoundManager sound = new SoundManager();

	private string lastAnimationName = string.Empty;

	private Sequence blink;

	private void OnEnable()
	{
		Register();
	}

	private void HeroBlink()
	{
		// Self-rescheduling loop, killed on destroy. Every 3.3 s (1.8 s wait, blink, 1.5 s wait) a
		// blink plays and the sequence builds itself again.
		Sequence s = DOTween.Sequence();
		// Kept so OnDestroy can kill whichever sequence is pending; each completion replaces it
		// with a new one.
		blink = s;
		s.AppendInterval(1.8f);
		s.AppendCallback(delegate
		{
			BlinkAnimationStart();
		});
		s.AppendInterval(1.5f).OnComplete(delegate
		{
			HeroBlink();
		});
	}

	private void BlinkAnimationStart()
	{
		if (!heroStats.IsHeroDead())
		{
			int trackNumber = 77;
			// Uses a track apart from the base loop on track 0, so the blink layers over the
			// movement animation instead of replacing it.
			skeletonAnimation.state.SetAnimation(trackNumber, heroBlinkAnim, false);
		}
	}

	private void OnDisable()
	{
		Unregister();
	}

	private void OnDestroy()
	{
		// Killing the pending sequence ends the chain, since its OnComplete is what schedules the
		// next blink.
		blink.Kill();
	}

	private void Start()
	{
		controller = GetComponent<Controller2D>();
		heroStats = GetComponent<Jalleren.HeroStats>();
		stateController = GetComponent<Jalleren.HeroStateControler>();
		HeroBlink();
	}

	private void Update()
	{
		// States update first so Move uses the velocity they set this frame, and the graphics then
		// follow the state they leave.
		stateController.UpdateStates();
		controller.Move(heroStats.velocity);
		updateGraphics();
		if (Input.GetButton("Restart"))
		{
			Debug.Log("Restrat scene(load again)");
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			Time.timeScale = 1f;
		}
	}

	private void updateGraphics()
	{
		// A facingDirection of -1 mirrors the whole graphics hierarchy horizontally.
		graphicks.localScale = new Vector3(heroStats.facingDirection, 1f, 1f);
		Jalleren.HeroMoveState currentHeroMoveState = stateController.GetCurrentHeroMoveState();
		if (currentHeroMoveState.getAnimationName() != null)
		{
			setAnimation(currentHeroMoveState.getAnimationName());
		}
	}

	public override void Upgrade(Jalleren.MovementState type)
	{
		QTEComb.gameResult++;
		stateController.Upgrade(type);
	}

	private void setAnimation(string animationName)
	{
		// Setting a looping animation every frame would restart it each time, so it is set only
		// when the name changes.
		if (lastAnimationName != animationName)
		{
			skeletonAnimation.state.SetAnimation(0, animationName, true);
			lastAnimationName = animationName;
		}
	}

	public override void TakeDamage(float amount, Jalleren.HitType type)
	{
		if (!heroStats.IsHeroDead())
		{
			// Only a vulnerable hero plays the hit sound and animation and loses health, which
			// HeroStat.AddStat clamps: for example, 10 damage at 25 health leaves 15.
			if (heroStats.Vulnerable)
			{
				sound.Play(hitClip, transform.position);
				heroStats.GetStat(Jalleren.HeroStatType.Health).AddStat(-amount);
				int trackIndex = 5;
				skeletonAnimation.state.SetAnimation(trackIndex, playerHitAnim, false);
			}
			// InstaKill zeroes health even when the hero is not vulnerable, and the clamp is not
			// applied.
			if (type == Jalleren.HitType.InstaKill)
			{
				heroStats.GetStat(Jalleren.HeroStatType.Health).currentValue = 0f;
			}
			if (type == Jalleren.HitType.Interupting && heroStats.Vulnerable)
			{
				stateController.ForceChangeStateToo(Jalleren.MovementState.PushBack);
			}
		}
	}

	public override void ForceChangeStateToo(Jalleren.MovementState moveState)
	{
		stateController.ForceChangeStateToo(moveState);
	}

	public override void AddStat(Jalleren.HeroStatType type, float amount)
	{
		heroStats.GetStat(type).AddStat(amount);
	}

	public override float GetStat(Jalleren.HeroStatType type)
	{
		return heroStats.GetStat(type).currentValue;
	}

	public override bool IsMaxStat(Jalleren.HeroStatType type)
	{
		return heroStats.GetStat(type).IsMax();
	}
}
