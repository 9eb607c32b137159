/*
 * Animates the menu character. Start stores the static instance and starts an endless coroutine
 * that fires a random animation trigger. Update raycasts each left click from cam and, going by
 * the name of the collider it hits, cross-fades to P1W_M_Idle and sets the matching reaction
 * trigger. A click that hits any other collider, or nothing, is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class P1WMenuAnimations : MonoBehaviour {

    public Animator P1WFullAnimator;
    public Camera cam;
    
    public static P1WMenuAnimations p1WMenuAnimations;
    Ray ray;
    RaycastHit rayHit;
	
	void Start () 
    {
      p1WMenuAnimations = this;
      // Replaces any Animator assigned in the Inspector with the one on this object, so the
      // component must sit beside an Animator.
      P1WFullAnimator = gameObject.GetComponent<Animator>();
      StartCoroutine(CoRandomAnimation());
	}
    
    IEnumerator CoRandomAnimation()                                         // random animations
    {
        int Rand = 0;
        while(true)
        {
           // Random.Range with integers excludes the upper bound, so waits are 6 to 9 whole
           // seconds and the triggers run from Random1 to Random9. The controller needs those nine
           // trigger parameters.
           yield return new WaitForSeconds(UnityEngine.Random.Range(6,10));
           Rand = UnityEngine.Random.Range(1,10);
           P1WFullAnimator.SetTrigger("Random"+Rand.ToString());
        }         
    }

    void Update()
    {
        
        if (Input.GetMouseButtonDown(0))
        {
            // The named body parts need colliders, and the first collider along the ray decides
            // the reaction.
            ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out rayHit))
            {
              
               if (rayHit.collider.gameObject.name == "P1W_Cotrollers09")                   // right hand
               {
                  // Each branch first cross-fades to P1W_M_Idle over 0.05 and then sets its
                  // trigger, so the reaction starts from the idle state.
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("RHand");
               }
               else if (rayHit.collider.gameObject.name == "P1W_Cotrollers10")              // left hand
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("LHand");
               }
               else if (rayHit.collider.gameObject.name == "P1W_Cotrollers06")              // kick
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("Croch");
               }
               else if (rayHit.collider.gameObject.name == "P1W_Cotrollers19")              // left foot
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("LFoot");
               }
               else if (rayHit.collider.gameObject.name == "P1W_Cotrollers20")              // right foot
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("RFoot");
               }
               else if (rayHit.collider.gameObject.name == "P1W_Bones36")                   // chest
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("Chest");
               }
               else if (rayHit.collider.gameObject.name == "P1W_Bones19")                  // head
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("Head");
               } 
               else if (rayHit.collider.gameObject.name == "P1W_Bones29")                  // right shoulder
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("RShoulder");
               }  
               else if (rayHit.collider.gameObject.name == "P1W_Bones13")                 // left shoulder
               {
                  P1WFullAnimator.CrossFade("P1W_M_Idle",0.05f);
                  P1WFullAnimator.SetTrigger("LShoulder");
               }  
              
            }
        }
    }
}
