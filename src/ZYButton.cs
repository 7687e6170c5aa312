using UnityEngine;

public class ZYButton : MonoBehaviour 
{
	public Texture[] textures;
	public bool isLeft;
	int _texture;

	/// <summary>
	/// The index of the texture shown.
	/// </summary>
	public int texture
	{
		get
		{
			return _texture;
		}
		set
		{
			_texture = value;
			guiTexture.texture = textures[value];
		}
	}

	public virtual void OnStart()
	{
		texture = 0;
	}

	/// <summary>
	/// isLeft is true for the frame of a left click on the button.
	/// </summary>
	public virtual void OnUpdate()
	{
		isLeft = Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition);
	}
}
