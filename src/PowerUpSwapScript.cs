/*
 * When enabled, sets this object's Image to the colour sprite if the PowerUp flag for m_Type is 1,
 * and to the grey sprite otherwise. Type.none matches no case and leaves the sprite as it is. The
 * check runs only in OnEnable, so a flag that changes while the object is enabled shows after it
 * is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpSwapScript : MonoBehaviour 
{
	public PowerUp.Type m_Type;
	public Sprite m_Colour;
	public Sprite m_Grey;

	void OnEnable () 
	{
		switch(m_Type)
		{
			case PowerUp.Type.armor:
			{
				if(PowerUp.armor!=1)
					GetComponent<Image>().sprite=m_Grey;
				else
					GetComponent<Image>().sprite=m_Colour;
				break;
			}
			case PowerUp.Type.bullet:
			{
				if(PowerUp.bullet!=1)
					GetComponent<Image>().sprite=m_Grey;
				else
					GetComponent<Image>().sprite=m_Colour;
				break;
			}
			case PowerUp.Type.bulletRIP:
			{
				if(PowerUp.bulletRIP!=1)
					GetComponent<Image>().sprite=m_Grey;
				else
					GetComponent<Image>().sprite=m_Colour;
				break;
			}
			case PowerUp.Type.speed:
			{
				if(PowerUp.speed!=1)
					GetComponent<Image>().sprite=m_Grey;
				else
					GetComponent<Image>().sprite=m_Colour;
				break;
			}
		}
	}
}
