/*
 * Runs a fixed demo of a monster's animations. Start begins a chain of coroutines that plays every
 * taunt clip, then every dodge clip, then twenty-one hit reactions, then seven other reactions.
 * Each step calls a Play method on the assigned MonsterAnimation and uses the float it returns as
 * a wait time, plus a two-second pause. Each coroutine starts the next only after its own last
 * wait ends, so the groups never overlap.
 */
using UnityEngine;
using System.Collections;

public class ShowAnimations : MonoBehaviour {

	public MonsterAnimation animations;

	public GUIText guiName;
	public GUIText guiLength;

	void Start () {
		// Started by name, as are the later stages, so StopCoroutine can take the same string.
		StartCoroutine("PlayTaunt");
	}

	#region ManageCoroutines
	IEnumerator PlayTaunt() {

		// Walks the taunt clips in their stored order; an empty collection means no wait, and the
		// dodge stage starts at once.
		foreach (AnimationClip anim in animations.tauntAnimations) {
			// The wait is the returned value plus two seconds, so a returned 1.5 gives a
			// 3.5-second wait before the next clip.
			yield return new WaitForSeconds(animations.PlayTaunt(anim) + 2f);
		}
		// This is reached only after the last taunt wait ends, which is what keeps the stages in
		// sequence.
		StartCoroutine("PlayDodge");
	}
	IEnumerator PlayDodge() {
		foreach (AnimationClip anim in animations.dodgeAnimations) {
			yield return new WaitForSeconds(animations.PlayDodge(anim) + 2f);
		}
		StartCoroutine("PlayHits");
	}
	IEnumerator PlayHits() {
		// Hit reactions take no clip argument, and this list alone sets the order they play in.
		yield return new WaitForSeconds(HitApple() + 2f);
		yield return new WaitForSeconds(HitCinderblock() + 2f);
		yield return new WaitForSeconds(HitDonut() + 2f);
		yield return new WaitForSeconds(HitEnterprise() + 2f);
		yield return new WaitForSeconds(HitFish() + 2f);
		yield return new WaitForSeconds(HitTrophy() + 2f);
		yield return new WaitForSeconds(HitGrenade() + 2f);
		yield return new WaitForSeconds(HitPhoto() + 2f);
		yield return new WaitForSeconds(HitIcecube() + 2f);
		yield return new WaitForSeconds(HitIron() + 2f);
		yield return new WaitForSeconds(HitLobster() + 2f);
		yield return new WaitForSeconds(HitCupcake() + 2f);
		yield return new WaitForSeconds(HitMug() + 2f);
		yield return new WaitForSeconds(HitNstar() + 2f);
		yield return new WaitForSeconds(HitPie() + 2f);
		yield return new WaitForSeconds(HitPineapple() + 2f);
		yield return new WaitForSeconds(HitPorcupine() + 2f);
		yield return new WaitForSeconds(HitRubiks() + 2f);
		yield return new WaitForSeconds(HitStapler() + 2f);
		yield return new WaitForSeconds(HitKnifeblock() + 2f);
		yield return new WaitForSeconds(HitCactus() + 2f);
		StartCoroutine("PlayOthers");
	}

	/// <summary>
	/// The final stage starts nothing afterwards, so the demo stops once the SitDown wait ends.
	/// </summary>
	IEnumerator PlayOthers() {
		// The order here differs from the declaration order of the wrappers below, and this
		// sequence is what decides playback.
		yield return new WaitForSeconds(EvilLaugh() + 2f);
		yield return new WaitForSeconds(Shocked() + 2f);
		yield return new WaitForSeconds(Oooh() + 2f);
		yield return new WaitForSeconds(PointAndLaugh() + 2f);
		yield return new WaitForSeconds(PowerUp() + 2f);
		yield return new WaitForSeconds(PopUp() + 2f);
		yield return new WaitForSeconds(SitDown() + 2f);
	}
	#endregion

	#region HitAnimations
	/// <summary>
	/// Each hit wrapper forwards to one MonsterAnimation method and returns its float for the
	/// caller's wait; some wrapper names are shorter than the methods they call.
	/// </summary>
	float HitApple() {
		return animations.PlayHitApple();
	}
	float HitCinderblock() {
		return animations.PlayHitCinderblock();
	}
	float HitDonut() {
		return animations.PlayHitDonut();
	}
	float HitEnterprise() {
		return animations.PlayHitEnterprise();
	}
	float HitFish() {
		return animations.PlayHitFish();
	}
	float HitTrophy() {
		return animations.PlayHitGolfTrophy();
	}
	float HitGrenade() {
		return animations.PlayHitGrenade();
	}
	float HitPhoto() {
		return animations.PlayHitHotChickPhoto();
	}
	float HitIcecube() {
		return animations.PlayHitIcecube();
	}
	float HitIron() {
		return animations.PlayHitIron();
	}
	float HitLobster() {
		return animations.PlayHitLobster();
	}
	float HitCupcake() {
		return animations.PlayHitCupcake();
	}
	float HitMug() {
		return animations.PlayHitMug();
	}
	float HitNstar() {
		return animations.PlayHitNinjaStar();
	}
	float HitPie() {
		return animations.PlayHitPie();
	}
	float HitPineapple() {
		return animations.PlayHitPineapple();
	}
	float HitPorcupine() {
		return animations.PlayHitPorcupine();
	}
	float HitRubiks() {
		return animations.PlayHitRubiksCube();
	}
	float HitStapler() {
		return animations.PlayHitStapler();
	}
	float HitKnifeblock() {
		return animations.PlayHitKnifeBlock();
	}
	float HitCactus() {
		return animations.PlayHitCactus();
	}
	#endregion
	#region OtherAnimations
	/// <summary>
	/// These wrappers work like the hit wrappers, forwarding one call and returning its float as
	/// the wait time.
	/// </summary>
	float EvilLaugh() {
		return animations.PlayEvilLaugh();
	}
	float PopUp() {
		return animations.PlayPopUp();
	}
	float SitDown() {
		return animations.PlaySitDown();
	}
	float PointAndLaugh() {
		return animations.PlayPointAndLaugh();
	}
	float PowerUp() {
		return animations.PlayPowerUp();
	}
	float Shocked() {
		return animations.PlayShocked();
	}
	float Oooh() {
		return animations.PlayOooh();
	}
	#endregion
}
