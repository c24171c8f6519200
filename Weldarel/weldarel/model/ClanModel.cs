using System.Collections.Generic;
using melrano;

namespace weldarel.model {
/// <summary>
/// A clan as the clan screens show it; owner is the owner's user name.
/// </summary>
public class ClanModel {
	public int clanId;
	public string clanname = string.Empty;
	public string owner = string.Empty;
	public int numberMember;
	public int maxMember;
	public int trophy;
	public int trophyToJoin;
	public bool isReqTrophyToJoin;
	public bool isNeedPermissionToJoin;
	public string clanNotify = string.Empty;
	public List<string> clanActivity = new List<string>();
	public List<MemberModel> member = new List<MemberModel>();

	public ClanModel(){}

	/// <summary>
	/// joinRule 1 asks the owner's approval (the value sendJoinClanCondition sends for it); a
	/// joinTrophy above 0 is the trophy floor.
	/// </summary>
	public ClanModel(ClanInfor info){
		clanId = info.id;
		clanname = info.name;
		owner = info.owner;
		numberMember = info.numberMember;
		maxMember = info.maxMember;
		trophy = info.trophy;
		trophyToJoin = info.joinTrophy;
		isReqTrophyToJoin = info.joinTrophy > 0;
		isNeedPermissionToJoin = info.joinRule == 1;
		clanNotify = info.status;
		clanActivity.AddRange(info.activityLog);
		parseMemberList(info);
	}

	public void parseMemberList(ClanInfor result){
		member.Clear();
		for(int i = 0; i < result.member.Count; i++){
			member.Add(new MemberModel(result.member[i]));
		}
	}
}
}
