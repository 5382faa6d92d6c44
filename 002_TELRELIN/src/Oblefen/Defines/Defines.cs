/*
 * Bit-flag enums for an effect's child actions, attributes and behaviours, plus a sequential enum
 * of script stages.
 */
namespace OBLEFEN.Defines
{
	/// <summary>
	/// Each value is a single bit, e.g. SP_CHILD_ROTATE is 1 &lt;&lt; 3 = 8.
	/// </summary>
	public enum CHILDACTIONS {
		SP_CHILD_MOVE				= 1 << 0x0,
		SP_CHILD_DESTROY			= 1 << 0x1,		// effect to wait destroy childs
		SP_CHILD_ACTION				= 1 << 0x2,		// need actions
		SP_CHILD_ROTATE				= 1 << 0x3,		// rotation
		SP_CHILD_SCALE				= 1 << 0x4		// scale
	};

	public enum EFFECTATTRIBUTES {
		SP_ATTRIB_INVISIBLE			= 1 << 0x0,
		SP_ATTRIB_MIRROR			= 1 << 0x1,
		SP_ATTRIB_FREEZE			= 1 << 0x2,		// freeze behaviour when passed
		SP_ATTRIB_INIDLEABLE		= 1 << 0x3		// effect can passed non idle skill
	};

	/// <summary>
	/// Every member is a distinct power of two, so behaviours combine with bitwise OR, e.g. MOVE |
	/// ROTATION = 1 + 2 = 3.
	/// </summary>
	public enum EFFECTBEHAVIOUR {
		SP_BEHAVIOUR_MOVE			= 1 << 0x0,
		SP_BEHAVIOUR_ROTATION		= 1 << 0x1,
		SP_BEHAVIOUR_FACETO			= 1 << 0x2,
		SP_BEHAVIOUR_OBJECT			= 1 << 0x3,
		SP_BEHAVIOUR_POS			= 1 << 0x4,
		SP_BEHAVIOUR_DIR			= 1 << 0x5,
		SP_BEHAVIOUR_COLLIDESHADOW	= 1 << 0x6,
		SP_BEHAVIOUR_COLLIDETAG		= 1 << 0x7,
		SP_BEHAVIOUR_DESTROYSELF	= 1 << 0x8,
		SP_BEHAVIOUR_WITHSELF		= 1 << 0x9,
		SP_BEHAVIOUR_WITHTARGET		= 1 << 0xa,
		SP_BEHAVIOUR_SCALEBYCAMERA	= 1 << 0xb,
		SP_BEHAVIOUR_LOOKINGAT		= 1 << 0xc,
		SP_BEHAVIOUR_GRAVITY		= 1 << 0xd,
		SP_BEHAVIOUR_SHM			= 1 << 0xe,
	};

	/// <summary>
	/// Sequential values from CHARGE = 0 through DESTROY = 5.
	/// </summary>
	public enum SCRIPT_TYPE {
		CHARGE  = 0,
		CAST,
		HIT,
		EFFECT,
		LENGTH,
		DESTROY
	}
}
