/// <summary>
/// Static helpers that reorder lists in place: lists of MSObject, CharaObject, WSObject, OpObject
/// and ItemData, and nested lists of PresentsList.PresentsObject. Every method returns void. Most
/// of them call List.Sort with a comparison whose main key follows UD: 0 gives ascending order and
/// any other value gives descending order. Many of those comparisons break ties on ID and then on
/// the server item ID parsed as a long. The rest move chosen items to the front with RemoveAt and
/// Insert, using isLock() or the force and leader checks on GlobalDatas.m_userdata. Overloads with
/// the same name differ per type in small rules, such as whether the ID tie-break follows UD.
/// </summary>
public class SortObject {
	/// <summary>
	/// 並び順（UD に渡す値）。UP は小さい順、DOWN は大きい順
	/// </summary>
	public enum SORT : byte
	{
		UP = 0,
		DOWN = 1,
	}

	/// <summary>
	/// Moves the first item whose server item ID passes forceLeaderCheck with arguments 0 and -1 to
	/// index 0, and leaves every other item in its existing order. If nothing passes, or the list
	/// is empty, the list is unchanged.
	/// </summary>
	public static void SortLeader(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		MSObject msTmpObj = null;
		for (int i=0;i<msListObj.Count;i++)
		{
			// The second argument 0 matches the MSObject, WSObject and OpObject force sorts, while
			// the CharaObject overloads pass 1.
			if (GlobalDatas.m_userdata.forceLeaderCheck(msListObj[i].getSeverItemID(), 0, -1))
			{
				msTmpObj = msListObj[i];
				// RemoveAt followed by Insert(0) shifts the items ahead of i down by one. For [a,
				// b, L, c] with L at index 2, the result is [L, a, b, c].
				msListObj.RemoveAt(i);
				msListObj.Insert(0, msTmpObj);
                // Stopping at the first match means at most one item is promoted, even if several
                // pass the check.
                break;
			}
		}
	}
	/// <summary>
	/// A stable partition: every item whose isLock() is true moves to the front, and both the
	/// locked and the unlocked items keep their relative order. For [a, L1, b, L2] the steps give
	/// [L1, a, b, L2] and then [L1, L2, a, b].
	/// </summary>
	public static void SortIchioshi(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		int count = 0;
		MSObject msTmpObj = null;
		for (int i=0;i<msListObj.Count;i++)
		{
			if (msListObj[i].isLock())
			{
				msTmpObj = msListObj[i];
				msListObj.RemoveAt(i);
				// count is the number of locked items already placed at the head, so each new one
				// lands right after them. Because count never exceeds i, the item that slides into
				// index i was already scanned, so no item is skipped.
				msListObj.Insert(count, msTmpObj);
				count++;
			}
		}
	}
	/// <summary>
	/// Runs three passes for j = 2, 1 and 0. Each pass first pulls the items for which
	/// forceCheck(serverItemID, j) is true to the front in their current order. It then pulls the
	/// first item passing forceLeaderCheck(serverItemID, 0, j) to index 0. Later passes insert in
	/// front of earlier ones, so the j = 0 items and their leader end up at the very top, and items
	/// matching no pass stay at the end in their original order.
	/// </summary>
	public static void SortForce(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		int count = 0;
		MSObject msTmpObj = null;
		
		// The loop counts down so the pass for 0 runs last and its results sit at the head.
		// Counting up would put the items for 2 first instead.
		for (int j=2;j>=0;j--)
		{
			// Each pass inserts from index 0 again, ahead of whatever earlier passes placed there.
			count = 0;
			for (int i=0;i<msListObj.Count;i++)
			{
				if (GlobalDatas.m_userdata.forceCheck(msListObj[i].getSeverItemID(), j) )
				{
					msTmpObj = msListObj[i];
					msListObj.RemoveAt(i);
					msListObj.Insert(count, msTmpObj);
					count++;
				}
			}
			// Runs after the group pass, so the leader for j goes in front of its own group. An
			// item already moved by the group pass is simply moved again.
			for (int i=0;i<msListObj.Count;i++)
			{
				if (GlobalDatas.m_userdata.forceLeaderCheck(msListObj[i].getSeverItemID(), 0, j))
				{
					msTmpObj = msListObj[i];
					msListObj.RemoveAt(i);
					msListObj.Insert(0, msTmpObj);
					// Only one leader per pass is promoted. Without the break, a later match would
					// be inserted at index 0 and push the first one down.
					break;
				}
			}
		}
	}
	/// <summary>
	/// Orders by getID(), ascending when UD is 0 and descending for any other value. Items with
	/// equal IDs compare as 0, and List.Sort is not stable, so their relative order after the call
	/// is not defined.
	/// </summary>
	public static void SortId(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
			MSObject downData_x = (MSObject)x;
			MSObject downData_y = (MSObject)y;
				if (downData_x.getID() < downData_y.getID())
				{
					// Example: IDs 3 and 5 return -1 with UD 0, so 3 comes first. With UD 1 they
					// return 1, so 5 comes first.
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getID() > downData_y.getID())
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Orders by getLevel() in the UD direction. Equal levels fall back to getID() and then to the
	/// server item ID, both ascending whatever UD is.
	/// </summary>
	public static void SortLv(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				if (downData_x.getLevel() < downData_y.getLevel())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLevel() > downData_y.getLevel())
				{
					return (UD == 0) ? 1 : -1;
				}
				else if (downData_x.getLevel() == downData_y.getLevel())
				{
                    // This ID tie-break ignores UD, unlike the CharaObject and WSObject overloads.
                    // With UD 1, two level 10 items with IDs 4 and 7 still come out 4 then 7.
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        // The string from getSeverItemID() is parsed with long.Parse on every
                        // comparison, so a null, non-numeric or out-of-range value throws out of
                        // the Sort call. The comparison is numeric: "9" comes before "12".
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

				// Reached only when level, ID and server item ID are all equal, which List.Sort
				// treats as a tie.
				return 0;
			}
		);
	}
	/// <summary>
	/// Same scheme as SortLv with getHp() as the main key: HP follows UD, then ID and numeric
	/// server item ID are ascending regardless of UD.
	/// </summary>
	public static void SortHp(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				// Example with UD 1: HP 500 against 800 returns 1, so the 800 item is placed
				// first.
				if (downData_x.getHp() < downData_y.getHp())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getHp() > downData_y.getHp())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getHp() == downData_y.getHp())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getWeaponPower() in the UD direction, with ascending ID and then ascending
	/// numeric server item ID as tie-breaks.
	/// </summary>
	public static void SortAttack(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;

				if (downData_x.getWeaponPower() < downData_y.getWeaponPower())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getWeaponPower() > downData_y.getWeaponPower())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getWeaponPower() == downData_y.getWeaponPower())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getDefence() in the UD direction, then ascending ID, then ascending numeric
	/// server item ID, which throws from Sort if it does not parse.
	/// </summary>
	public static void SortDefense(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				if (downData_x.getDefence() < downData_y.getDefence())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getDefence() > downData_y.getDefence())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getDefence() == downData_y.getDefence())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getAbs() in the UD direction, then ascending ID, then ascending numeric server
	/// item ID.
	/// </summary>
	public static void SortAbs(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				if (downData_x.getAbs() < downData_y.getAbs())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getAbs() > downData_y.getAbs())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getAbs() == downData_y.getAbs())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getRarity() in the UD direction, then ascending ID, then ascending numeric
	/// server item ID.
	/// </summary>
	public static void SortRarity(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				if (downData_x.getRarity() < downData_y.getRarity())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getRarity() > downData_y.getRarity())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getRarity() == downData_y.getRarity())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getCost() in the UD direction, then ascending ID, then ascending numeric server
	/// item ID.
	/// </summary>
	public static void SortCost(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				if (downData_x.getCost() < downData_y.getCost())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getCost() > downData_y.getCost())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getCost() == downData_y.getCost())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getLasting() in the UD direction, then ascending ID, then ascending numeric
	/// server item ID.
	/// </summary>
	public static void SortLasting(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				if (downData_x.getLasting() < downData_y.getLasting())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLasting() > downData_y.getLasting())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getLasting() == downData_y.getLasting())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return -1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return 1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}

	// オリジンソート
	public static void SortOregin(System.Collections.Generic.List<MSObject> msListObj, byte UD)
	{
		// Compares six keys in turn: rarity, getAbs(), getDefence(), getWeaponPower(), getCost()
		// and getLevel(). It moves to the next key only when the previous one is equal, and every
		// key follows UD. There is no ID or server item ID step, so items equal on all six keys
		// can end up in any order.
		msListObj.Sort(
			delegate(MSObject x, MSObject y) 
			{
				MSObject downData_x = (MSObject)x;
				MSObject downData_y = (MSObject)y;
				
				if (downData_x.getRarity() < downData_y.getRarity())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getRarity() > downData_y.getRarity())
				{
					return (UD == 0) ? 1 : -1;
				}
				else if (downData_x.getRarity() == downData_y.getRarity())
				{
					// Example with UD 1: two items of equal rarity with Abs 40 and 60 return 1
					// here, so the Abs 60 item is placed first and the later keys are never read.
					if (downData_x.getAbs() < downData_y.getAbs())
					{
						return (UD == 0) ? -1 : 1;
					}
					else if (downData_x.getAbs() > downData_y.getAbs())
					{
						return (UD == 0) ? 1 : -1;
					}
					else if (downData_x.getAbs() == downData_y.getAbs())
					{
						if (downData_x.getDefence() < downData_y.getDefence())
						{
							return (UD == 0) ? -1 : 1;
						}
						else if (downData_x.getDefence() > downData_y.getDefence())
						{
							return (UD == 0) ? 1 : -1;
						}
						else if (downData_x.getDefence() == downData_y.getDefence())
						{
							if (downData_x.getWeaponPower() < downData_y.getWeaponPower())
							{
								return (UD == 0) ? -1 : 1;
							}
							else if (downData_x.getWeaponPower() > downData_y.getWeaponPower())
							{
								return (UD == 0) ? 1 : -1;
							}
							else if (downData_x.getWeaponPower() == downData_y.getWeaponPower())
							{
								if (downData_x.getCost() < downData_y.getCost())
								{
									return (UD == 0) ? -1 : 1;
								}
								else if (downData_x.getCost() > downData_y.getCost())
								{
									return (UD == 0) ? 1 : -1;
								}
								else if (downData_x.getCost() == downData_y.getCost())
								{
                                    if (downData_x.getLevel() < downData_y.getLevel())
                                    {
                                        return (UD == 0) ? -1 : 1;
                                    }
                                    else if (downData_x.getLevel() > downData_y.getLevel())
                                    {
                                        return (UD == 0) ? 1 : -1;
                                    }
                                }
							}
						}
					}
				}
				// All six keys are equal, so the pair ties.
				return 0;
			}
			);
	}

	// キャラ(ユニット)
	public static void SortLeader(System.Collections.Generic.List<CharaObject> charaListObj, byte UD)
	{
		// CharaObject version of the leader promotion: the same scan and single move to index 0,
		// but forceLeaderCheck receives 1 instead of 0 as its second argument.
		CharaObject charaTmpObj = null;
		for (int i=0;i<charaListObj.Count;i++)
		{
			if (GlobalDatas.m_userdata.forceLeaderCheck(charaListObj[i].getSeverItemID(), 1, -1))
			{
				charaTmpObj = charaListObj[i];
				charaListObj.RemoveAt(i);
				charaListObj.Insert(0, charaTmpObj);
				break;
			}
		}
	}
	/// <summary>
	/// Same stable move of locked units to the front as the MSObject overload. For [a, L1, b, L2]
	/// the result is [L1, L2, a, b].
	/// </summary>
	public static void SortIchioshi(System.Collections.Generic.List<CharaObject> charaListObj, byte UD)
	{
		int count = 0;
		CharaObject charaTmpObj = null;
		for (int i=0;i<charaListObj.Count;i++)
		{
			if (charaListObj[i].isLock())
			{
				charaTmpObj = charaListObj[i];
				charaListObj.RemoveAt(i);
				charaListObj.Insert(count, charaTmpObj);
				count++;
			}
		}
	}
	/// <summary>
	/// Same three passes for j = 2, 1 and 0 as the MSObject overload. Only the leader check
	/// differs, passing 1 as its second argument, so the j = 0 group ends on top.
	/// </summary>
	public static void SortForce(System.Collections.Generic.List<CharaObject> charaListObj, byte UD)
	{
		int count = 0;
		CharaObject charaTmpObj = null;
		for (int j=2;j>=0;j--)
		{
			// Reset so this pass's group is inserted from index 0, ahead of groups from earlier
			// passes.
			count = 0;
			for (int i=0;i<charaListObj.Count;i++)
			{
				if (GlobalDatas.m_userdata.forceCheck(charaListObj[i].getSeverItemID(), j))
				{
					charaTmpObj = charaListObj[i];
					charaListObj.RemoveAt(i);
					charaListObj.Insert(count, charaTmpObj);
					count++;
				}
			}
			for (int i=0;i<charaListObj.Count;i++)
			{
				// Moves just the first unit that forceLeaderCheck accepts for this j to index 0.
				if (GlobalDatas.m_userdata.forceLeaderCheck(charaListObj[i].getSeverItemID(), 1, j))
				{
					charaTmpObj = charaListObj[i];
					charaListObj.RemoveAt(i);
					charaListObj.Insert(0, charaTmpObj);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Orders units by getID() in the UD direction. Equal IDs tie and, because List.Sort is not
	/// stable, keep no defined order.
	/// </summary>
	public static void SortId(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				if (downData_x.getID() < downData_y.getID())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getID() > downData_y.getID())
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Orders by getLevel() in the UD direction. On equal levels the ID tie-break also follows UD;
	/// only the final server item ID step is always ascending.
	/// </summary>
	public static void SortLv(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				if (downData_x.getLevel() < downData_y.getLevel())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLevel() > downData_y.getLevel())
				{
					return (UD == 0) ? 1 : -1;
				}
				else if (downData_x.getLevel() == downData_y.getLevel())
				{
                    // Example with UD 1: level 20 units with IDs 4 and 7 return 1 here, so 7 comes
                    // before 4, which is the reverse of the MSObject overload.
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        // Parsed as long on each comparison, so a value that is not a valid
                        // integer string throws out of the Sort call.
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
		);
	}
	/// <summary>
	/// Orders by the sum of getPower_Close(), getPower_Middle() and getPower_Far() in the UD
	/// direction, then by ID in the UD direction, then by ascending numeric server item ID.
	/// </summary>
	public static void SortAttack(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				// Example: powers 10 + 20 + 30 = 60 against 25 + 25 + 25 = 75 return -1 with UD 0,
				// putting the 60 unit first. A unit with 0 + 0 + 60 ties with the first and falls
				// through to the ID step.
				if ( ((downData_x.getPower_Close() + downData_x.getPower_Middle() + downData_x.getPower_Far())) < 
				    ((downData_y.getPower_Close() + downData_y.getPower_Middle() + downData_y.getPower_Far() )) )
				{
					return (UD == 0) ? -1 : 1;
				}
				else if ( ((downData_x.getPower_Close() + downData_x.getPower_Middle() + downData_x.getPower_Far())) > 
				         ((downData_y.getPower_Close() + downData_y.getPower_Middle() + downData_y.getPower_Far() )) )
				{
					return (UD == 0) ? 1 : -1;
				}
				else if ( ((downData_x.getPower_Close() + downData_x.getPower_Middle() + downData_x.getPower_Far())) == 
				         ((downData_y.getPower_Close() + downData_y.getPower_Middle() + downData_y.getPower_Far() )) )
				{
                    // Only units with equal power sums reach this ID step, which follows UD like
                    // the main key.
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getDefence() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortDefense(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				if (downData_x.getDefence() < downData_y.getDefence())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getDefence() > downData_y.getDefence())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getDefence() == downData_y.getDefence())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                
                return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getAbs() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortAbs(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				
				if (downData_x.getAbs() < downData_y.getAbs())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getAbs() > downData_y.getAbs())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getAbs() == downData_y.getAbs())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                
                return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getRarity() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID. SortOregin below builds on this order.
	/// </summary>
	public static void SortRarity(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				
				if (downData_x.getRarity() < downData_y.getRarity())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getRarity() > downData_y.getRarity())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getRarity() == downData_y.getRarity())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getCost() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortCost(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				
				if (downData_x.getCost() < downData_y.getCost())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getCost() > downData_y.getCost())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getCost() == downData_y.getCost())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getLasting() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortLasting(System.Collections.Generic.List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(
			delegate(CharaObject x, CharaObject y) 
			{
				CharaObject downData_x = (CharaObject)x;
				CharaObject downData_y = (CharaObject)y;
				
				if (downData_x.getLasting() < downData_y.getLasting())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLasting() > downData_y.getLasting())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getLasting() == downData_y.getLasting())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
		);
	}

	// オリジンソート
	public static void SortOregin(System.Collections.Generic.List<CharaObject> charaListObj, byte UD)
	{
		// レアリティ順に並び変える
		SortRarity(charaListObj, UD);
		// After the rarity sort, units for which GameParameter.haloCheck(getID()) is true are
		// moved into this list and appended at the end. The result is the other units in rarity
		// order, followed by those units, also in rarity order.
		System.Collections.Generic.List<CharaObject> charaHaloList = new System.Collections.Generic.List<CharaObject>();
		for  (int i=0;i<charaListObj.Count;i++)
		{
			// The check is made on the unit ID, not on the server item ID.
			if (GameParameter.haloCheck(charaListObj[i].getID()))
			{
				charaHaloList.Add(charaListObj[i]);
				// Removal shifts every later unit down one index, so the scan cannot simply go on
				// with i + 1.
				charaListObj.RemoveAt(i);
				// Setting i to -1 makes the loop's i++ restart the scan at index 0. Each restart
				// finds the first remaining match, which keeps the moved units in their sorted
				// order, at the cost of a fresh scan after every removal.
				i = -1;
			}
		}

		// Appending rather than inserting keeps the non-matching units at the top. With no
		// matches, the list is exactly the SortRarity result.
		if (charaHaloList.Count > 0)
		{
			charaListObj.AddRange(charaHaloList);
		}
	}

	// WS(シップ)
	public static void SortForce(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		// WSObject copy of the three-pass force sort, passing 0 as the leader check's second
		// argument like the MSObject overload, so the j = 0 group and its leader end on top.
		int count = 0;
		WSObject wsTmpObj = null;
		for (int j=2;j>=0;j--)
		{
			count = 0;
			for (int i=0;i<wsListObj.Count;i++)
			{
                if (GlobalDatas.m_userdata.forceCheck(wsListObj[i].getSeverItemID(), j))
                {
					wsTmpObj = wsListObj[i];
					wsListObj.RemoveAt(i);
					wsListObj.Insert(count, wsTmpObj);
					count++;
				}
			}
			for (int i=0;i<wsListObj.Count;i++)
			{
                // Only the first match per pass is moved to index 0.
                if (GlobalDatas.m_userdata.forceLeaderCheck(wsListObj[i].getSeverItemID(), 0, j))
                {
					wsTmpObj = wsListObj[i];
					wsListObj.RemoveAt(i);
					wsListObj.Insert(0, wsTmpObj);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Stable move of locked ships to the front: [a, L1, b, L2] becomes [L1, L2, a, b], and an
	/// empty list is left unchanged.
	/// </summary>
	public static void SortIchioshi(System.Collections.Generic.List<WSObject> shipListObj, byte UD)
	{
		int count = 0;
		WSObject shipTmpObj = null;
		for (int i=0;i<shipListObj.Count;i++)
		{
			if (shipListObj[i].isLock())
			{
				shipTmpObj = shipListObj[i];
				shipListObj.RemoveAt(i);
				shipListObj.Insert(count, shipTmpObj);
				count++;
			}
		}
	}

	/// <summary>
	/// Orders by getID() in the UD direction. Equal IDs tie, and their order is left to the
	/// unstable List.Sort.
	/// </summary>
	public static void SortId(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				if (downData_x.getID() < downData_y.getID())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getID() > downData_y.getID())
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Orders by getLevel() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID. These tie-break rules match the CharaObject overloads rather than
	/// the MSObject ones.
	/// </summary>
	public static void SortLv(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				if (downData_x.getLevel() < downData_y.getLevel())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLevel() > downData_y.getLevel())
				{
					return (UD == 0) ? 1 : -1;
				}
				else if (downData_x.getLevel() == downData_y.getLevel())
				{
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        // long.Parse runs on both strings each time they are compared, so a value
                        // that is not an integer string throws from the Sort call.
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getHp() in the UD direction, then ID in the UD direction, then ascending numeric
	/// server item ID.
	/// </summary>
	public static void SortHp(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;

				if (downData_x.getHp() < downData_y.getHp())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getHp() > downData_y.getHp())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getHp() == downData_y.getHp())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getWeaponPower() in the UD direction, then ID in the UD direction, then
	/// ascending numeric server item ID.
	/// </summary>
	public static void SortAttack(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				if (downData_x.getWeaponPower() < downData_y.getWeaponPower())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getWeaponPower() > downData_y.getWeaponPower())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getWeaponPower() == downData_y.getWeaponPower())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getDefence() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortDefense(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;

				if (downData_x.getDefence() < downData_y.getDefence())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getDefence() > downData_y.getDefence())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getDefence() == downData_y.getDefence())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getAbs() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortAbs(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				
				if (downData_x.getAbs() < downData_y.getAbs())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getAbs() > downData_y.getAbs())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getAbs() == downData_y.getAbs())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
		);
	}
	/// <summary>
	/// Main key is getRarity() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortRarity(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				
				if (downData_x.getRarity() < downData_y.getRarity())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getRarity() > downData_y.getRarity())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getRarity() == downData_y.getRarity())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getCost() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortCost(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				
				if (downData_x.getCost() < downData_y.getCost())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getCost() > downData_y.getCost())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getCost() == downData_y.getCost())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}
	/// <summary>
	/// Main key is getLasting() in the UD direction, then ID in the UD direction, then ascending
	/// numeric server item ID.
	/// </summary>
	public static void SortLasting(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				
				if (downData_x.getLasting() < downData_y.getLasting())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLasting() > downData_y.getLasting())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getLasting() == downData_y.getLasting())
                {
                    if (downData_x.getID() < downData_y.getID())
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.getID() > downData_y.getID())
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                    else if (downData_x.getID() == downData_y.getID())
                    {
                        if (long.Parse(downData_x.getSeverItemID()) < long.Parse(downData_y.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(downData_x.getSeverItemID()) > long.Parse(downData_y.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
			}
			);
	}

	// オリジンソート
	public static void SortOregin(System.Collections.Generic.List<WSObject> wsListObj, byte UD)
	{
		// Same six-key chain as the MSObject SortOregin: rarity, Abs, defence, weapon power, cost
		// and level, each following UD, with no ID or server item ID step.
		wsListObj.Sort(
			delegate(WSObject x, WSObject y) 
			{
				WSObject downData_x = (WSObject)x;
				WSObject downData_y = (WSObject)y;
				
				if (downData_x.getRarity() < downData_y.getRarity())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getRarity() > downData_y.getRarity())
				{
					return (UD == 0) ? 1 : -1;
				}
				else if (downData_x.getRarity() == downData_y.getRarity())
				{
					if (downData_x.getAbs() < downData_y.getAbs())
					{
						return (UD == 0) ? -1 : 1;
					}
					else if (downData_x.getAbs() > downData_y.getAbs())
					{
						return (UD == 0) ? 1 : -1;
					}
					else if (downData_x.getAbs() == downData_y.getAbs())
					{
						if (downData_x.getDefence() < downData_y.getDefence())
						{
							return (UD == 0) ? -1 : 1;
						}
						else if (downData_x.getDefence() > downData_y.getDefence())
						{
							return (UD == 0) ? 1 : -1;
						}
						else if (downData_x.getDefence() == downData_y.getDefence())
						{
							if (downData_x.getWeaponPower() < downData_y.getWeaponPower())
							{
								return (UD == 0) ? -1 : 1;
							}
							else if (downData_x.getWeaponPower() > downData_y.getWeaponPower())
							{
								return (UD == 0) ? 1 : -1;
							}
							else if (downData_x.getWeaponPower() == downData_y.getWeaponPower())
							{
								if (downData_x.getCost() < downData_y.getCost())
								{
									return (UD == 0) ? -1 : 1;
								}
								else if (downData_x.getCost() > downData_y.getCost())
								{
									return (UD == 0) ? 1 : -1;
								}
								else if (downData_x.getCost() == downData_y.getCost())
								{
									if (downData_x.getLevel() < downData_y.getLevel())
									{
										return (UD == 0) ? -1 : 1;
                                    }
									else if (downData_x.getLevel() > downData_y.getLevel())
									{
										return (UD == 0) ? 1 : -1;
                                    }
                                }
							}
						}
					}
				}
				// Ships equal on all six keys tie and may end up in any relative order.
				return 0;
			}
			);
	}

	// オペレーター
	public static void SortForce(System.Collections.Generic.List<OpObject> opListObj, byte UD)
	{
		// OpObject copy of the three-pass force sort for j = 2, 1 and 0, passing 0 as the leader
		// check's second argument.
		int count = 0;
		OpObject opTmpObj = null;
		for (int j=2;j>=0;j--)
		{
			count = 0;
			for (int i=0;i<opListObj.Count;i++)
			{
                if (GlobalDatas.m_userdata.forceCheck(opListObj[i].getSeverItemID(), j))
                {
					opTmpObj = opListObj[i];
					opListObj.RemoveAt(i);
					opListObj.Insert(count, opTmpObj);
					count++;
				}
			}
			for (int i=0;i<opListObj.Count;i++)
			{
                // Promotes only the first operator that passes the leader check for this j.
                if (GlobalDatas.m_userdata.forceLeaderCheck(opListObj[i].getSeverItemID(), 0, j))
                {
					opTmpObj = opListObj[i];
					opListObj.RemoveAt(i);
					opListObj.Insert(0, opTmpObj);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Orders by getID() in the UD direction with no further tie-break, so operators with the same
	/// ID keep no defined order.
	/// </summary>
	public static void SortId(System.Collections.Generic.List<OpObject> opListObj, byte UD)
	{
		opListObj.Sort(
			delegate(OpObject x, OpObject y) 
			{
				OpObject downData_x = (OpObject)x;
				OpObject downData_y = (OpObject)y;
				if (downData_x.getID() < downData_y.getID())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getID() > downData_y.getID())
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Orders by getExp() in the UD direction. Equal values tie and keep no defined order.
	/// </summary>
	public static void SortExp(System.Collections.Generic.List<OpObject> opListObj, byte UD)
	{
		opListObj.Sort(
			delegate(OpObject x, OpObject y) 
			{
				OpObject downData_x = (OpObject)x;
				OpObject downData_y = (OpObject)y;
				if (downData_x.getExp() < downData_y.getExp())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getExp() > downData_y.getExp())
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Orders by getLimitbreak() in the UD direction. Equal values tie and keep no defined order.
	/// </summary>
	public static void SortLimitBreak(System.Collections.Generic.List<OpObject> opListObj, byte UD)
	{
		opListObj.Sort(
			delegate(OpObject x, OpObject y) 
			{
				OpObject downData_x = (OpObject)x;
				OpObject downData_y = (OpObject)y;
				if (downData_x.getLimitbreak() < downData_y.getLimitbreak())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getLimitbreak() > downData_y.getLimitbreak())
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
	}
	/// <summary>
	/// Orders by getID() in the UD direction. Among operators with the same ID, one that passes
	/// forceCheck with -1 is placed ahead of one that does not, whatever UD is.
	/// </summary>
	public static void SortStandard(System.Collections.Generic.List<OpObject> opListObj, byte UD)	// おまかせ
	{
		opListObj.Sort(
			delegate(OpObject x, OpObject y) 
			{
				OpObject downData_x = (OpObject)x;
				OpObject downData_y = (OpObject)y;
				if (downData_x.getID() < downData_y.getID())
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.getID() > downData_y.getID())
				{
					return (UD == 0) ? 1 : -1;
				}
                else if (downData_x.getID() == downData_y.getID())
                {
				    // Example: two operators with ID 100 where only x passes
				    // forceCheck(serverItemID, -1) return -1, so x comes first even when UD is 1.
				    // If both or neither pass, the pair ties.
				    if (GlobalDatas.m_userdata.forceCheck(downData_x.getSeverItemID(), -1) && !GlobalDatas.m_userdata.forceCheck(downData_y.getSeverItemID(), -1))
				    {
					    return -1;
				    }
				    else if (!GlobalDatas.m_userdata.forceCheck(downData_x.getSeverItemID(), -1) && GlobalDatas.m_userdata.forceCheck(downData_y.getSeverItemID(), -1))
				    {
					    return 1;
                    }

                }
				return 0;
			}
		);
	}

	// アイテム
	public static void SortId(System.Collections.Generic.List<ItemData> itemListObj, byte UD)
	{
		// First pass orders the items by id in the UD direction.
		itemListObj.Sort(
			delegate(ItemData x, ItemData y) 
			{
				ItemData downData_x = (ItemData)x;
				ItemData downData_y = (ItemData)y;
				if (downData_x.id < downData_y.id)
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.id > downData_y.id)
				{
					return (UD == 0) ? 1 : -1;
				}
				return 0;
			}
		);
		// Second pass orders by m_num in the UD direction, then by id in the UD direction. Two
		// items with m_num 5 and ids 2 and 8 end up 2 then 8 with UD 0, and only items equal on
		// both m_num and id compare as 0 here.
		itemListObj.Sort(
			delegate(ItemData x, ItemData y) 
			{
				ItemData downData_x = (ItemData)x;
				ItemData downData_y = (ItemData)y;
				if (downData_x.m_num < downData_y.m_num)
				{
					return (UD == 0) ? -1 : 1;
				}
				else if (downData_x.m_num > downData_y.m_num)
				{
					return (UD == 0) ? 1 : -1;
                }
                else if (downData_x.m_num == downData_y.m_num)
                {
                    if (downData_x.id < downData_y.id)
                    {
                        return (UD == 0) ? -1 : 1;
                    }
                    else if (downData_x.id > downData_y.id)
                    {
                        return (UD == 0) ? 1 : -1;
                    }
                }
				return 0;
			}
		);
	}

	// プレゼント

	public static void SortPresentName(System.Collections.Generic.List<System.Collections.Generic.List<PresentsList.PresentsObject>> ListPresentObj, byte UD)
	{
		// Sorts each inner list on its own. The outer list keeps its order, and empty outer or
		// inner lists are left as they are.
		for(int i=0;i<ListPresentObj.Count;i++)
		{		
			// アイウエオ順ソートだけは特別にやらないと並び順がビットコンバータ依存になる
			ListPresentObj[i].Sort(
				delegate(PresentsList.PresentsObject x, PresentsList.PresentsObject y) 
				{
					PresentsList.PresentsObject downData_x = (PresentsList.PresentsObject)x;
					PresentsList.PresentsObject downData_y = (PresentsList.PresentsObject)y;

					// string.Compare with two arguments uses the current culture's rules, and a
					// null name sorts before any non-null name.
					int temp = string.Compare(downData_x.m_cardName, downData_y.m_cardName);
					if ( temp == 0 )
					{
						// Equal names fall back to m_rarity in the UD direction, then to m_level
						// in the UD direction.
						if (downData_x.m_rarity < downData_y.m_rarity)
						{
							return (UD == 0) ? -1 : 1;
						}
						else if (downData_x.m_rarity > downData_y.m_rarity)
						{
							return (UD == 0) ? 1 : -1;
						}
						else if (downData_x.m_rarity == downData_y.m_rarity)
						{
							if (downData_x.m_level < downData_y.m_level)
							{
								return (UD == 0) ? -1 : 1;
							}
							else if (downData_x.m_level > downData_y.m_level)
							{
								return (UD == 0) ? 1 : -1;
							}
							else if(downData_x.m_level == downData_y.m_level)
							{
								// When name, rarity and level all match,
								// m_presentData.m_time_extra decides. Swapping the
								// DateTime.Compare arguments puts the earlier time first with UD 0
								// and the later time first otherwise.
								int time_extra = 0;
								if(UD == 0)
								{
									time_extra = System.DateTime.Compare(x.m_presentData.m_time_extra, y.m_presentData.m_time_extra);
									return time_extra;
								}
								else
								{
									time_extra = System.DateTime.Compare(y.m_presentData.m_time_extra, x.m_presentData.m_time_extra);
									return time_extra;
								}
							}
						}
						
						return 0;
					}

					// Different names: the culture comparison result is returned unchanged, so
					// names are always ascending whatever UD is.
					return temp;
				}
				);
		}
		
	}

	// レアリティからの名前順
	public static void SortPresentRarity(System.Collections.Generic.List<System.Collections.Generic.List<PresentsList.PresentsObject>> ListPresentObj, byte UD)
	{
		// Sorts each inner list by m_rarity in the UD direction, then by name always ascending,
		// then by m_level and m_presentData.m_time_extra in the UD direction.
		for(int i=0;i<ListPresentObj.Count;i++)
		{		
			ListPresentObj[i].Sort(
				delegate(PresentsList.PresentsObject x, PresentsList.PresentsObject y) 
				{
					PresentsList.PresentsObject downData_x = (PresentsList.PresentsObject)x;
					PresentsList.PresentsObject downData_y = (PresentsList.PresentsObject)y;
					
					if (downData_x.m_rarity < downData_y.m_rarity)
					{
						return (UD == 0) ? -1 : 1;
					}
					else if (downData_x.m_rarity > downData_y.m_rarity)
					{
						return (UD == 0) ? 1 : -1;
					}
					else if (downData_x.m_rarity == downData_y.m_rarity)
					{
						// Name is compared only after rarity here, which is the reverse of
						// SortPresentName's key order.
						int temp = string.Compare(downData_x.m_cardName, downData_y.m_cardName);
						if ( temp == 0 )
						{
							if (downData_x.m_level < downData_y.m_level)
							{
								return (UD == 0) ? -1 : 1;
							}
							else if (downData_x.m_level > downData_y.m_level)
							{
								return (UD == 0) ? 1 : -1;
							}
							else if(downData_x.m_level == downData_y.m_level)
							{
								int time_extra = 0;
								if(UD == 0)
								{
									// Example with UD 0: for equal rarity, name and level, the
									// present with the earlier m_time_extra gets a negative result
									// and is placed first.
									time_extra = System.DateTime.Compare(x.m_presentData.m_time_extra, y.m_presentData.m_time_extra);
									return time_extra;
								}
								else
								{
									time_extra = System.DateTime.Compare(y.m_presentData.m_time_extra, x.m_presentData.m_time_extra);
									return time_extra;
								}
							}
						}
						
						// Same rarity but different names: the name comparison result is returned
						// unchanged, so names run ascending whatever UD is.
						return temp;
					}
					
					return 0;
				}
				);
		}
		
	}
	

}
