/*
 * Holds a clan member summary with trophy, war points, level, troop counts and a new flag.
 */
using melrano;

namespace weldarel.model {
public class MemberModel  : AModel {
	public int id;
	public int trophy;
	public int warPoint;
	public bool isNew;
	public string name;
	public int level;
	public int receiveTroop;
	public int sendTroop; 
	
	
	/// <summary>
	/// Copy constructor: every field is copied from iMemberModel, which must not be null.
	/// </summary>
	public MemberModel(MemberModel iMemberModel){
		id = iMemberModel.id;
	    trophy = iMemberModel.trophy;
	    warPoint = iMemberModel.warPoint;
	    isNew = iMemberModel.isNew;
	    name = iMemberModel.name;
	    level = iMemberModel.level;
	    receiveTroop = iMemberModel.receiveTroop;
	    sendTroop = iMemberModel.sendTroop;
	}
	/// <summary>
	/// Fills the same fields, one for one, from a melrano ClanMember.
	/// </summary>
	public MemberModel(ClanMember iClanMember){
		id = iClanMember.id;
	    trophy = iClanMember.trophy;
	    warPoint = iClanMember.warPoint;
	    isNew = iClanMember.isNew;
	    name = iClanMember.name;
	    level = iClanMember.level;
	    receiveTroop = iClanMember.receiveTroop;
	    sendTroop = iClanMember.sendTroop;
	}
}
}
