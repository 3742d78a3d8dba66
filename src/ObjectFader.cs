/*
 * Fades the object's sprites in or out over a given time: without an ImageVisibility it runs a
 * fade action on the whole object, otherwise it fades each listed sprite and the object's own
 * renderer separately.
 */
using UnityEngine;
using DG.Tweening;

	public class ObjectFader : MonoBehaviourEx {

		public ObjectFader () {

		}

		public void FadeInByTime(float time) {
			if (GetComponent<ImageVisibility>() == null) {
				RunAction(Actions.FadeIn.Create(time), gameObject);
			} else {
				foreach (SpriteRenderer sprite in GetComponent<ImageVisibility>().imagesList) {
					sprite.enabled = true;
					sprite.DOFade(1, time);
				}
				if (GetComponent<ImageVisibility>().image != null) {
					GetComponent<ImageVisibility>().image.enabled = true;
					// Unlike LocationBase.FadeIn, this also enables the object's own renderer
					// before fading it.
					GetComponent<SpriteRenderer>().enabled = true;
					GetComponent<SpriteRenderer>().DOFade(1, time);
				}
			}
		}

		public void FadeOutByTime(float time) {
			if (GetComponent<ImageVisibility>() == null) {
				RunAction(Actions.FadeOut.Create(time), gameObject);
			} else {
				foreach (SpriteRenderer sprite in GetComponent<ImageVisibility>().imagesList) {
					SpriteRenderer child = sprite;
					// Each sprite is disabled only after its fade ends.
					child.DOFade(0, time).OnComplete(()=>{ child.enabled = false; });
				}
				gameObject.GetComponent<SpriteRenderer>().DOFade(0, time).OnComplete(()=>{
					if (GetComponent<ImageVisibility>().image != null) {
						GetComponent<ImageVisibility>().image.enabled = false;
					}
				});
			}
		}

	}
