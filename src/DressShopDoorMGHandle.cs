/*
 * The handle piece in the door minigame. It overrides the base Drop so that it can snap into any
 * slot in targetList instead of into a single target. On a snap it claims the slot through the
 * controller's flags, is marked correct and triggers EndCheck. Otherwise it returns to its start
 * pose and starts spinning again.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class DressShopDoorMGHandle : DressShopDoorMGItem
{
    [SerializeField] private List<Transform> targetList;
    protected override void Drop()
    {
        for(int i = 0; i < targetList.Count; i++)
        {
            // Slots 0 and 1 are skipped once the controller reports them taken. Any slot past
            // index 1 has no such gate.
            if (i == 0 && !DressShopDoorMGController.Instance.IsLeftHandleAvaible()) continue;
            if (i == 1 && !DressShopDoorMGController.Instance.IsRightHandleAvaible()) continue;
            if(Vector2.Distance(transform.position, targetList[i].position) < maxDistance)
            {
                transform.DOMove(targetList[i].position, 0.25f).OnComplete(() => {
                    AudioManager.Instance.CreateSoundAudioSource("audio/mg_dress_shop_door_shard", 0.8f, false);
                    // The callback reads the loop variable i after the tween finishes. This still
                    // gives the matched slot because the method returns right after, so i is never
                    // incremented again.
                    transform.parent = targetList[i];
                    // Sorting order 1 is used here, while the base class Drop sets 0 on a correct
                    // snap.
                    GetComponent<SpriteRenderer>().sortingOrder = 1;
                    isAnyPicked = false;
                });
                IsCorrect = true;
                if(i == 0) DressShopDoorMGController.Instance.isLeftAvaible = false;
                if(i == 1) DressShopDoorMGController.Instance.isRightAvaible = false;
                DressShopDoorMGController.Instance.EndCheck();
                return;
            }
            
        }
        StartCoroutine("DoRotation");
        transform.eulerAngles = startingRotation;
        transform.DOMove(startingPos, 0.25f).OnComplete(() => {
            GetComponent<SpriteRenderer>().sortingOrder = startingSortingOrder;
            isAnyPicked = false;
        });
    }
}
