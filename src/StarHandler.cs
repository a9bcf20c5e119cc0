/*
 * Shows a result of zero to three stars. startStarAnimation caches each star's UISprite, clears
 * all stars, and schedules one reveal per earned star at 0.5 s intervals. Each reveal turns its
 * star on and sends reset and play messages to the star's object. It also sets that sprite's depth
 * one above the others, so the newest star draws on top. setStars sets all three states at once
 * without animation.
 */
using UnityEngine;

public class StarHandler : MonoBehaviour {

	[SerializeField] private SpriteYNState firstStar, secondStar, thirdStar;
	[SerializeField] private int defaultSpriteDepth;
	
	private UISprite firstSprite, secondSprite, thirdSprite;
	private float starDelay = .5f;
	
	public void reset()
	{
		firstStar.setStateNo();
		secondStar.setStateNo();
		thirdStar.setStateNo();
	}
	
	public void setStars(int _number)
	{
		// Star k is on when _number exceeds k-1; for example, 2 turns on the first two stars.
		firstStar.setState((_number > 0));
		secondStar.setState((_number > 1));
		thirdStar.setState((_number > 2));
	}
	
	public void setFirstStar()
	{
		firstStar.setStateYes();
		firstStar.SendMessage("ResetToBeginning");
		firstStar.SendMessage("PlayForward");
		
		// These sprites are cached only in startStarAnimation, so the reveal methods need it to
		// have run first.
		firstSprite.depth = defaultSpriteDepth + 1;
		secondSprite.depth = defaultSpriteDepth;
		thirdSprite.depth = defaultSpriteDepth;
	}
	
	public void setSecondStar()
	{
		secondStar.setStateYes();
		secondStar.SendMessage("ResetToBeginning");
		secondStar.SendMessage("PlayForward");
		
		firstSprite.depth = defaultSpriteDepth;
		secondSprite.depth = defaultSpriteDepth + 1;
		thirdSprite.depth = defaultSpriteDepth;
	}
	
	public void setThirdStar()
	{
		thirdStar.setStateYes();
		thirdStar.SendMessage("ResetToBeginning");
		thirdStar.SendMessage("PlayForward");
		
		firstSprite.depth = defaultSpriteDepth;
		secondSprite.depth = defaultSpriteDepth;
		thirdSprite.depth = defaultSpriteDepth + 1;
	}
	
	public void startStarAnimation(int _number)
	{
		firstSprite = firstStar.GetComponent<UISprite>();
		secondSprite = secondStar.GetComponent<UISprite>();
		thirdSprite = thirdStar.GetComponent<UISprite>();
		reset();
		
		// Example: 2 schedules setFirstStar at 0.5 s and setSecondStar at 1 s; values above 3 act
		// as 3.
		if(_number > 0)
		{
			Invoke("setFirstStar", starDelay);
			if(_number > 1)
			{
				Invoke("setSecondStar", starDelay*2);
				if(_number > 2)
				{
					Invoke("setThirdStar", starDelay*3);
				}
			}
		}
	}

}
