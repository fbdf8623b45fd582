/*
 * Sets Spine skeleton attachments by avatar part, with the slot named by the part's enum name in
 * lower case. Costume ids become skin names through DBWrapper, and a null name empties the slot.
 */
using Spine.Unity;

// avatar skin swapping on Spine characters: one slot per costume part (slot name = part name in lower case)
public static class SpineHelper
{
	public enum AvatarPart { HAIR, FACE, DRESS, HAT, GLASSES, WEAPON, HEAD, MANDRAKE }

	public static void SwapAvatarPart(SkeletonRenderer arg_Renderer, AvatarPart arg_Part, string arg_SkinName)
	{
		arg_Renderer.skeleton.SetAttachment(arg_Part.ToString().ToLower(), arg_SkinName);
	}

	public static void DisablePart(SkeletonRenderer arg_Renderer, AvatarPart arg_Part)
	{
		// A null attachment empties the slot, which hides that part.
		arg_Renderer.skeleton.SetAttachment(arg_Part.ToString().ToLower(), null);
	}

	public static void SetAvatarFromData(SkeletonRenderer arg_Renderer, CharacterIdentity arg_Identity)
	{
		// Only six parts are set here, so HEAD and MANDRAKE keep whatever they showed before.
		SetPart(arg_Renderer, AvatarPart.DRESS, arg_Identity.m_SkinNum_Dress);
		SetPart(arg_Renderer, AvatarPart.HAIR, arg_Identity.m_SkinNum_Hair);
		SetPart(arg_Renderer, AvatarPart.FACE, arg_Identity.m_SkinNum_Face);
		SetPart(arg_Renderer, AvatarPart.GLASSES, arg_Identity.m_SkinNum_Glasses);
		SetPart(arg_Renderer, AvatarPart.HAT, arg_Identity.m_SkinNum_Hat);
		SetPart(arg_Renderer, AvatarPart.WEAPON, arg_Identity.m_SkinNum_Weapon);
	}

	static void SetPart(SkeletonRenderer arg_Renderer, AvatarPart arg_Part, int arg_Id)
	{
		string skin = DBWrapper.GetSkinNameByCostumeId(arg_Part, arg_Id);
		// When there is no skin name, the part is hidden rather than left with its previous
		// costume.
		if (skin == null)
			DisablePart(arg_Renderer, arg_Part);
		else
			SwapAvatarPart(arg_Renderer, arg_Part, skin);
	}

	public static void ChangeMandrakeAvatar(SkeletonRenderer arg_Renderer, int arg_MandId, bool arg_SetupPose = false)
	{
		SwapAvatarPart(arg_Renderer, AvatarPart.MANDRAKE, DBWrapper.GetMandrakeSkinName(arg_MandId));
		// The bones and slots are reset to the setup pose only on request, after the mandrake skin
		// is swapped.
		if (arg_SetupPose)
			arg_Renderer.skeleton.SetToSetupPose();
	}

	public static void ChangeMandrakeAnimation(SkeletonAnimation arg_Ani, Character.Animation arg_Animation, int arg_MandId, bool arg_Loop = true)
	{
		arg_Ani.loop = arg_Loop;
		// The animation name is the enum name in lower case, e.g. STAND plays "stand", and it
		// loops unless arg_Loop is false.
		arg_Ani.AnimationName = arg_Animation.ToString().ToLower();
	}
}
