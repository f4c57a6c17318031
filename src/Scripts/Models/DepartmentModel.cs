/*
 * Holds a department's decision state as string properties; each setter writes the matching field
 * and, when something is subscribed, raises that property's change event. Each setter first copies
 * the old field into the shared tempvalue, with null replaced by "0". Many setters also write the
 * value to a plain session key and to a key suffixed with "@" and DB.GateYear(), so each game year
 * has its own copy. The quantity setters ending in "Add" (except Make, Price, Performance and
 * Salary) multiply a per-decision unit cost by the quantity, then push the result into DecCost and
 * into Funds (Bankroll minus cost). The device Add setters also recompute SpaceLimit.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq.Expressions;
using UnityEngine.Networking;

public partial class DepartmentModel : WebView
{
	#region get/set
	/// <summary>
	/// Total device-2 purchase quantity. Setting it clears the pending add quantity and space
	/// limit, so a new total always starts from a zero add.
	/// </summary>
	public string PurchaseDevice2
	{
		set
		{
			// Every setter in this region starts the same way: the previous value goes into the
			// shared tempvalue, and an unset (null) field becomes "0".
			tempvalue = purchasedevice2;
			if (tempvalue == null) tempvalue = "0";
			purchasedevice2 = value;
			// The backing field is written directly, not through PurchaseDevice2Add, so no cost or
			// Funds recalculation, session write or add-change event happens here.
			purchasedevice2add = "0";
			// SpaceLimit goes through its property, so whatever that setter does runs before
			// OnPurchaseDevice2Change fires.
			SpaceLimit = "0";
			DB.Set_Session("purchasedevice2", purchasedevice2);							//用于当前操作的决策总数量
			DB.Set_Session("purchasedevice2" + "@" + DB.GateYear(), purchasedevice2);   // V2.02 采用记录表内置session（一条记录一个值）

			// The null check skips the call when no handler is subscribed; handlers receive the
			// value just stored.
			if (OnPurchaseDevice2Change != null)
			{
				OnPurchaseDevice2Change(PurchaseDevice2);
			}
		}
		get
		{
			return purchasedevice2;
		}
	}
	/// <summary>
	/// Pending device-2 quantity. Setting it prices the quantity, updates DecCost, SpaceLimit and
	/// Funds in that order, then saves it to session and raises its event.
	/// </summary>
	public string PurchaseDevice2Add
	{
		set
		{
			tempvalue = purchasedevice2add;
			if (tempvalue == null) tempvalue = "0";
			purchasedevice2add = value;
			// The decision name maps to a 1-based index held as a string. int.Parse throws if it
			// is null or not numeric, so nothing after this line runs in that case.
			int i = int.Parse(Util.Get_IndexFromDec("PurchaseDevice2"));
			// Unit cost times quantity, where GetDecisionCost takes a zero-based index (hence i -
			// 1). For example, a unit cost of 1500 and a quantity of "3" give 4500. A null
			// quantity converts to 0, while an empty string throws FormatException.
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(purchasedevice2add);//领取的该决策+数量
			// "#######0" rounds to a whole number with no grouping, so 4500.6 becomes "4501".
			// Assigning DecCost fires OnDecCostChange before Funds changes.
			DecCost = deccost_temp.ToString("#######0");
			// Space left is SpaceNet minus the used part (always "0" here) minus this quantity.
			// For example, SpaceNet "10" and quantity "3" give "7". Nothing stops the result going
			// negative: quantity 12 gives "-2".
			spacegross = SpaceNet;
			spaceused = "0";
			spaceuseing = purchasedevice2add;
			SpaceLimit = (System.Convert.ToDouble(spacegross) - System.Convert.ToDouble(spaceused) - System.Convert.ToDouble(spaceuseing)).ToString();
			// Funds is recomputed from Bankroll, not from the current Funds. It therefore shows
			// only the cost of the most recent pricing setter, not a running total. For example,
			// 20000 - 4500 gives "15,500", with the group separator following the current culture.
			// A shortfall gives a negative figure such as "-3,500".
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");
			DB.Set_Session("purchasedevice2add", purchasedevice2add);
			DB.Set_Session("purchasedevice2add" + "@" + DB.GateYear(), purchasedevice2add);   // V2.02 采用记录表内置session（一条记录一个值）

			if (OnPurchaseDevice2AddChange != null)
			{
				OnPurchaseDevice2AddChange(PurchaseDevice2Add);
			}
		}
		get
		{
			return purchasedevice2add;
		}
	}

	/// <summary>
	/// Same pattern as PurchaseDevice2 for the third device: it resets the add field and SpaceLimit
	/// to "0" without going through their cost logic.
	/// </summary>
	public string PurchaseDevice3
	{
		set
		{
			tempvalue = purchasedevice3;
			if (tempvalue == null) tempvalue = "0";
			purchasedevice3 = value;
			// Direct field write: the old add quantity is discarded without recomputing DecCost or
			// Funds, so those keep the last figures until another pricing setter runs.
			purchasedevice3add = "0";
			SpaceLimit = "0";
			DB.Set_Session("purchasedevice3", purchasedevice3);							//用于当前操作的决策总数量
			DB.Set_Session("purchasedevice3" + "@" + DB.GateYear(), purchasedevice3);   // V2.02 采用记录表内置session（一条记录一个值）

			if (OnPurchaseDevice3Change != null)
			{
				OnPurchaseDevice3Change(PurchaseDevice3);
			}
		}
		get
		{
			return purchasedevice3;
		}
	}
	/// <summary>
	/// Mirrors PurchaseDevice2Add, using the "PurchaseDevice3" decision index. It shares the same
	/// DecCost, SpaceLimit and Funds properties, so whichever device add was set last decides them.
	/// </summary>
	public string PurchaseDevice3Add
	{
		set
		{
			tempvalue = purchasedevice3add;
			if (tempvalue == null) tempvalue = "0";
			purchasedevice3add = value;
			// int.Parse throws on a missing or non-numeric index.
			int i = int.Parse(Util.Get_IndexFromDec("PurchaseDevice3"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(purchasedevice3add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			spacegross = SpaceNet;
			spaceused = "0";
			spaceuseing = purchasedevice3add;
			// For example, SpaceNet "8" minus quantity "5" gives "3". SpaceLimit gets no currency
			// formatting, so fractions are kept.
			SpaceLimit = (System.Convert.ToDouble(spacegross) - System.Convert.ToDouble(spaceused) - System.Convert.ToDouble(spaceuseing)).ToString();
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");
			DB.Set_Session("purchasedevice3add", purchasedevice3add);
			DB.Set_Session("purchasedevice3add" + "@" + DB.GateYear(), purchasedevice3add);   // V2.02 采用记录表内置session（一条记录一个值）

			if (OnPurchaseDevice3AddChange != null)
			{
				OnPurchaseDevice3AddChange(PurchaseDevice3Add);
			}
		}
		get
		{
			return purchasedevice3add;
		}
	}

	/// <summary>
	/// Cost of the most recent priced quantity, already rounded to a whole number by the caller. It
	/// goes to the plain session key only, with no per-year copy.
	/// </summary>
	public string DecCost
	{
		set
		{
			tempvalue = deccost;
			if (tempvalue == null) tempvalue = "0";
			deccost = value;
			// Later readers of the "deccost" session key see only the last write, because every
			// pricing setter overwrites it.
			DB.Set_Session("deccost", deccost);
			if (OnDecCostChange != null)
			{
				OnDecCostChange(DecCost);
			}
		}
		get
		{
			return deccost;
		}
	}

	/// <summary>
	/// Raw-material-1 purchase total. Unlike the device totals, setting it does not reset
	/// PurchaseRaw1Add.
	/// </summary>
	public string PurchaseRaw1
	{
		set
		{
			tempvalue = purchaseraw1;
			if (tempvalue == null) tempvalue = "0";
			purchaseraw1 = value;
			DB.Set_Session("purchaseraw1", purchaseraw1);							//用于当前操作的决策总数量
			DB.Set_Session("purchaseraw1" + "@" + DB.GateYear(), purchaseraw1);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnPurchaseRaw1Change != null)
			{
				OnPurchaseRaw1Change(PurchaseRaw1);
			}
		}
		get
		{
			return purchaseraw1;
		}
	}
	/// <summary>
	/// Prices the raw-1 quantity through the "Raw1Purchase" decision index and updates DecCost and
	/// Funds. It leaves SpaceLimit alone, then saves the quantity to both session keys.
	/// </summary>
	public string PurchaseRaw1Add
	{
		set
		{
			tempvalue = purchaseraw1add;
			if (tempvalue == null) tempvalue = "0";
			purchaseraw1add = value;
			// The lookup name here is "Raw1Purchase", which does not follow the property's own
			// naming. Util.Get_IndexFromDec must know that exact name.
			int i = int.Parse(Util.Get_IndexFromDec("Raw1Purchase"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(purchaseraw1add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			// For example, Bankroll "10000" minus a cost of 2 × 300 = 600 gives "9,400".
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change15" + Funds);
			print("purchaseraw1add=" + purchaseraw1add);

			// Session keys are written after Funds, so a handler on OnFundsChange still sees the
			// previous purchaseraw1add in session.
			DB.Set_Session("purchaseraw1add", purchaseraw1add);
			DB.Set_Session("purchaseraw1add" + "@" + DB.GateYear(), purchaseraw1add);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnPurchaseRaw1AddChange != null)
			{
				OnPurchaseRaw1AddChange(PurchaseRaw1Add);
			}
		}
		get
		{
			return purchaseraw1add;
		}
	}

	/// <summary>
	/// Raw-material-2 purchase total: stores the value, writes both session keys and raises the
	/// event, with no derived values.
	/// </summary>
	public string PurchaseRaw2
	{
		set
		{
			tempvalue = purchaseraw2;
			if (tempvalue == null) tempvalue = "0";
			purchaseraw2 = value;
			DB.Set_Session("purchaseraw2", purchaseraw2);							//用于当前操作的决策总数量
			DB.Set_Session("purchaseraw2" + "@" + DB.GateYear(), purchaseraw2);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnPurchaseRaw2Change != null)
			{
				OnPurchaseRaw2Change(PurchaseRaw2);
			}
		}
		get
		{
			return purchaseraw2;
		}
	}
	/// <summary>
	/// Same as PurchaseRaw1Add but for the "Raw2Purchase" index: a quantity of "4" at unit cost 250
	/// sets DecCost "1000" and Funds to Bankroll minus 1000.
	/// </summary>
	public string PurchaseRaw2Add
	{
		set
		{
			tempvalue = purchaseraw2add;
			if (tempvalue == null) tempvalue = "0";
			purchaseraw2add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Raw2Purchase"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(purchaseraw2add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change23" + Funds);
			print("purchaseraw2add=" + purchaseraw2add);
			DB.Set_Session("purchaseraw2add", purchaseraw2add);
			DB.Set_Session("purchaseraw2add" + "@" + DB.GateYear(), purchaseraw2add);   // V2.02 采用记录表内置session（一条记录一个值）
            if (OnPurchaseRaw2AddChange != null)
			{
				OnPurchaseRaw2AddChange(PurchaseRaw2Add);
			}
		}
		get
		{
			return purchaseraw2add;
		}
	}

	/// <summary>
	/// Production-1 add quantity. It changes no other property and writes no session key; apart
	/// from console output it only stores the value and raises OnMake1AddChange.
	/// </summary>
	public string Make1Add
	{
		set
		{
			tempvalue = make1add;
			if (tempvalue == null) tempvalue = "0";
			make1add = value;
			// The index lookup still runs, so a bad "Make1" mapping makes int.Parse throw before
			// the event fires.
			int i = int.Parse(Util.Get_IndexFromDec("Make1"));

			// rawcost_temp is the quantity times a fixed factor of 1 and is only printed, so a
			// quantity of "7" logs 7.
			double rawcost_temp = System.Convert.ToDouble("1") * System.Convert.ToDouble(make1add);
			print("最新的原材料raw=" + DB.Get_Session("Raw"));
			print("最新的原材料消耗成本=" + Convert.ToString(rawcost_temp));
			print("make1add=" + make1add);
			if (OnMake1AddChange != null)
			{
				OnMake1AddChange(Make1Add);
			}
		}
		get
		{
			return make1add;
		}
	}
	/// <summary>
	/// Same as Make1Add without the raw-cost printout: it parses the "Make2" index, prints, stores
	/// and raises its event.
	/// </summary>
	public string Make2Add
	{
		set
		{
			tempvalue = make2add;
			if (tempvalue == null) tempvalue = "0";
			make2add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Make2"));
			print("make2add=" + make2add);
			if (OnMake2AddChange != null)
			{
				OnMake2AddChange(Make2Add);
			}
		}
		get
		{
			return make2add;
		}
	}
	/// <summary>
	/// Parses the "Make3" index, prints the value, stores it and raises its event. Nothing is saved
	/// to session.
	/// </summary>
	public string Make3Add
	{
		set
		{
			tempvalue = make3add;
			if (tempvalue == null) tempvalue = "0";
			make3add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Make3"));
			print("make3add=" + make3add);
			if (OnMake3AddChange != null)
			{
				OnMake3AddChange(Make3Add);
			}
		}
		get
		{
			return make3add;
		}
	}

	/// <summary>
	/// Prices the shop-1 quantity through the "Shop1" index and updates DecCost and Funds. It
	/// writes no session key, so the quantity lives only in this field and any event handlers.
	/// </summary>
	public string Shop1Add
	{
		set
		{
			tempvalue = shop1add;
			if (tempvalue == null) tempvalue = "0";
			shop1add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Shop1"));
			// For example, unit cost 800 and quantity "2" give 1600, so DecCost becomes "1600".
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(shop1add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");
			print("Funds change16" + Funds);

			print("shop1add=" + shop1add);
			if (OnShop1AddChange != null)
			{
				OnShop1AddChange(Shop1Add);
			}
		}
		get
		{
			return shop1add;
		}
	}
	/// <summary>
	/// Same pricing path as Shop1Add using the "Shop2" index. It overwrites DecCost and Funds left
	/// by any earlier pricing setter.
	/// </summary>
	public string Shop2Add
	{
		set
		{
			tempvalue = shop2add;
			if (tempvalue == null) tempvalue = "0";
			shop2add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Shop2"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(shop2add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change17" + Funds);

			print("shop2add=" + shop2add);
			if (OnShop2AddChange != null)
			{
				OnShop2AddChange(Shop2Add);
			}
		}
		get
		{
			return shop2add;
		}
	}
	/// <summary>
	/// Same pricing path using the "Shop3" index. It writes no session key.
	/// </summary>
	public string Shop3Add
	{
		set
		{
			tempvalue = shop3add;
			if (tempvalue == null) tempvalue = "0";
			shop3add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Shop3"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(shop3add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change18" + Funds);

			print("shop3add=" + shop3add);
			if (OnShop3AddChange != null)
			{
				OnShop3AddChange(Shop3Add);
			}
		}
		get
		{
			return shop3add;
		}
	}

	/// <summary>
	/// Prices the research-1 quantity via the "Research1" index, replaces DecCost and recomputes
	/// Funds from Bankroll. It writes no session key.
	/// </summary>
	public string Research1Add
	{
		set
		{
			tempvalue = research1add;
			if (tempvalue == null) tempvalue = "0";
			research1add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Research1"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(research1add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change19" + Funds);

			print("research1add=" + research1add);
			if (OnResearch1AddChange != null)
			{
				OnResearch1AddChange(Research1Add);
			}
		}
		get
		{
			return research1add;
		}
	}
	/// <summary>
	/// Same as Research1Add with the "Research2" index.
	/// </summary>
	public string Research2Add
	{
		set
		{
			tempvalue = research2add;
			if (tempvalue == null) tempvalue = "0";
			research2add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Research2"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(research2add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change20" + Funds);

			print("research2add=" + research2add);
			if (OnResearch2AddChange != null)
			{
				OnResearch2AddChange(Research2Add);
			}
		}
		get
		{
			return research2add;
		}
	}
	/// <summary>
	/// Same as Research1Add with the "Research3" index.
	/// </summary>
	public string Research3Add
	{
		set
		{
			tempvalue = research3add;
			if (tempvalue == null) tempvalue = "0";
			research3add = value;
			int i = int.Parse(Util.Get_IndexFromDec("Research3"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(research3add);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change21" + Funds);
			print("research1add=" + research3add);
			if (OnResearch3AddChange != null)
			{
				OnResearch3AddChange(Research3Add);
			}
		}
		get
		{
			return research3add;
		}
	}

	/// <summary>
	/// Upper bound value for research 1. It is stored and announced only; nothing in these setters
	/// checks Research1Add against it.
	/// </summary>
	public string Research1Max
	{
		set
		{
			tempvalue = research1max;
			if (tempvalue == null) tempvalue = "0";
			research1max = value;
			print("research1max=" + research1max);
			if (OnResearch1MaxChange != null)
			{
				OnResearch1MaxChange(Research1Max);
			}
		}
		get
		{
			return research1max;
		}
	}
	/// <summary>
	/// Same store-print-raise pattern for research 2's upper bound, without any session write.
	/// </summary>
	public string Research2Max
	{
		set
		{
			tempvalue = research2max;
			if (tempvalue == null) tempvalue = "0";
			research2max = value;
			print("research2max=" + research2max);
			if (OnResearch2MaxChange != null)
			{
				OnResearch2MaxChange(Research2Max);
			}
		}
		get
		{
			return research2max;
		}
	}
	public string Research3Max
	{
		set
		{
			tempvalue = research3max;
			if (tempvalue == null) tempvalue = "0";
			research3max = value;
			print("research3max=" + research3max);
			if (OnResearch3MaxChange != null)
			{
				OnResearch3MaxChange(Research3Max);
			}
		}
		get
		{
			return research3max;
		}
	}

	/// <summary>
	/// Pending price-1 change. It is stored and announced only, with no cost, Funds or session
	/// effect.
	/// </summary>
	public string Price1Add
	{
		set
		{
			tempvalue = price1add;
			if (tempvalue == null) tempvalue = "0";
			price1add = value;
			if (OnPrice1AddChange != null)
			{
				OnPrice1AddChange(Price1Add);
			}
		}
		get
		{
			return price1add;
		}
	}
	public string Price2Add
	{
		set
		{
			tempvalue = price2add;
			if (tempvalue == null) tempvalue = "0";
			price2add = value;
			if (OnPrice2AddChange != null)
			{
				OnPrice2AddChange(Price2Add);
			}
		}
		get
		{
			return price2add;
		}
	}
	public string Price3Add
	{
		set
		{
			tempvalue = price3add;
			if (tempvalue == null) tempvalue = "0";
			price3add = value;
			if (OnPrice3AddChange != null)
			{
				OnPrice3AddChange(Price3Add);
			}
		}
		get
		{
			return price3add;
		}
	}
	/// <summary>
	/// Prices the advertising quantity through the "Advert" index and updates DecCost and Funds.
	/// The total Advert property is left unchanged.
	/// </summary>
	public string AdvertAdd
	{
		set
		{
			tempvalue = advertadd;
			if (tempvalue == null) tempvalue = "0";
			advertadd = value;
			int i = int.Parse(Util.Get_IndexFromDec("Advert"));
			double deccost_temp = System.Convert.ToDouble(GetDecisionCost(i - 1)) * System.Convert.ToDouble(advertadd);//领取的该决策+数量
			DecCost = deccost_temp.ToString("#######0");
			Funds = (System.Convert.ToDouble(Bankroll) - deccost_temp).ToString("###,###,##0");

			print("Funds change22" + Funds);
			print("advertadd=" + advertadd);
			if (OnAdvertAddChange != null)
			{
				OnAdvertAddChange(AdvertAdd);
			}
		}
		get
		{
			return advertadd;
		}
	}

	/// <summary>
	/// Survey-1 value, saved under both the plain and per-year session keys before its event fires.
	/// </summary>
	public string Survey1
	{
		set
		{
			tempvalue = survey1;
			if (tempvalue == null) tempvalue = "0";
			survey1 = value;
			DB.Set_Session("survey1", survey1);							//用于当前操作的决策总数量
			DB.Set_Session("survey1" + "@" + DB.GateYear(), survey1);   // V2.02 采用记录表内置session（一条记录一个值）

			if (OnSurvey1Change != null)
			{
				OnSurvey1Change(Survey1);
			}
		}
		get
		{
			return survey1;
		}
	}
	public string Survey2
	{
		set
		{
			tempvalue = survey2;
			if (tempvalue == null) tempvalue = "0";
			survey2 = value;
			DB.Set_Session("survey2", survey2);							//用于当前操作的决策总数量
			DB.Set_Session("survey2" + "@" + DB.GateYear(), survey2);   // V2.02 采用记录表内置session（一条记录一个值）

			if (OnSurvey2Change != null)
			{
				OnSurvey2Change(Survey2);
			}
		}
		get
		{
			return survey2;
		}
	}
	/// <summary>
	/// Advertising total. It has no link to AdvertAdd in this code, so callers must set it
	/// separately.
	/// </summary>
	public string Advert
	{
		set
		{
			tempvalue = advert;
			if (tempvalue == null) tempvalue = "0";
			advert = value;
			DB.Set_Session("advert", advert);							//用于当前操作的决策总数量
			DB.Set_Session("advert" + "@" + DB.GateYear(), advert);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnAdvertChange != null)
			{
				OnAdvertChange(Advert);
			}
		}
		get
		{
			return advert;
		}
	}
	/// <summary>
	/// Performance total, saved under both session keys.
	/// </summary>
	public string Performance
	{
		set
		{
			tempvalue = performance;
			if (tempvalue == null) tempvalue = "0";
			performance = value;
			DB.Set_Session("performance", performance);							//用于当前操作的决策总数量
			DB.Set_Session("performance" + "@" + DB.GateYear(), performance);   // V2.02 采用记录表内置session（一条记录一个值）

			if (OnPerformanceChange != null)
			{
				OnPerformanceChange(Performance);
			}
		}
		get
		{
			return performance;
		}
	}
	/// <summary>
	/// Pending performance change: stored and announced only, with no session write.
	/// </summary>
	public string PerformanceAdd
	{
		set
		{
			tempvalue = performanceadd;
			if (tempvalue == null) tempvalue = "0";
			performanceadd = value;
			if (OnPerformanceAddChange != null)
			{
				OnPerformanceAddChange(PerformanceAdd);
			}
		}
		get
		{
			return performanceadd;
		}
	}
	/// <summary>
	/// Salary total, saved under both session keys before OnSalaryChange fires.
	/// </summary>
	public string Salary
	{
		set
		{
			tempvalue = salary;
			if (tempvalue == null) tempvalue = "0";
			salary = value;
			DB.Set_Session("salary", salary);							//用于当前操作的决策总数量
			DB.Set_Session("salary" + "@" + DB.GateYear(), salary);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnSalaryChange != null)
			{
				OnSalaryChange(Salary);
			}
		}
		get
		{
			return salary;
		}
	}
	/// <summary>
	/// Pending salary change: stored and announced only.
	/// </summary>
	public string SalaryAdd
	{
		set
		{
			tempvalue = salaryadd;
			if (tempvalue == null) tempvalue = "0";
			salaryadd = value;
			if (OnSalaryAddChange != null)
			{
				OnSalaryAddChange(SalaryAdd);
			}
		}
		get
		{
			return salaryadd;
		}
	}
	/// <summary>
	/// Product-1 price, saved per session and per game year.
	/// </summary>
	public string Price1
	{
		set
		{
			tempvalue = price1;
			if (tempvalue == null) tempvalue = "0";
			price1 = value;
			DB.Set_Session("price1", price1);							//用于当前操作的决策总数量
			DB.Set_Session("price1" + "@" + DB.GateYear(), price1);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnPrice1Change != null)
			{
				OnPrice1Change(Price1);
			}
		}
		get
		{
			return price1;
		}
	}
	public string Price2
	{
		set
		{
			tempvalue = price2;
			if (tempvalue == null) tempvalue = "0";
			price2 = value;
			DB.Set_Session("price2", price2);							//用于当前操作的决策总数量
			DB.Set_Session("price2" + "@" + DB.GateYear(), price2);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnPrice2Change != null)
			{
				OnPrice2Change(Price2);
			}
		}
		get
		{
			return price2;
		}
	}
	public string Price3
	{
		set
		{
			tempvalue = price3;
			if (tempvalue == null) tempvalue = "0";
			price3 = value;
			DB.Set_Session("price3", price3);							//用于当前操作的决策总数量
			DB.Set_Session("price3" + "@" + DB.GateYear(), price3);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnPrice3Change != null)
			{
				OnPrice3Change(Price3);
			}
		}
		get
		{
			return price3;
		}
	}
	/// <summary>
	/// Bid list for product 1, kept as one string and saved under both session keys. Its content is
	/// passed through unparsed.
	/// </summary>
	public string P1BidsList
	{
		set
		{
			tempvalue = p1bidslist;
			// The "0" placeholder only affects tempvalue; the new value is stored as given, even
			// if null.
			if (tempvalue == null) tempvalue = "0";
			p1bidslist = value;
			DB.Set_Session("p1bidslist", p1bidslist);							//用于当前操作的决策总数量
			DB.Set_Session("p1bidslist" + "@" + DB.GateYear(), p1bidslist);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnP1BidsListChange != null)
			{
				OnP1BidsListChange(P1BidsList);
			}
		}
		get
		{
			return p1bidslist;
		}
	}
	public string P2BidsList
	{
		set
		{
			tempvalue = p2bidslist;
			if (tempvalue == null) tempvalue = "0";
			p2bidslist = value;
			DB.Set_Session("p2bidslist", p2bidslist);							//用于当前操作的决策总数量
			DB.Set_Session("p2bidslist" + "@" + DB.GateYear(), p2bidslist);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnP2BidsListChange != null)
			{
				OnP2BidsListChange(P2BidsList);
			}
		}
		get
		{
			return p2bidslist;
		}
	}
	public string P3BidsList
	{
		set
		{
			tempvalue = p3bidslist;
			if (tempvalue == null) tempvalue = "0";
			p3bidslist = value;
			DB.Set_Session("p3bidslist", p3bidslist);							//用于当前操作的决策总数量
			DB.Set_Session("p3bidslist" + "@" + DB.GateYear(), p3bidslist);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnP3BidsListChange != null)
			{
				OnP3BidsListChange(P3BidsList);
			}
		}
		get
		{
			return p3bidslist;
		}
	}


	/// <summary>
	/// Shop-1 total, saved under both session keys. Setting it does not reset or re-price Shop1Add.
	/// </summary>
	public string Shop1
	{
		set
		{
			tempvalue = shop1;
			if (tempvalue == null) tempvalue = "0";
			shop1 = value;
			DB.Set_Session("shop1", shop1);                                              //用于当前操作的决策总数量
			DB.Set_Session("shop1" + "@" + DB.GateYear(), shop1);        // V2.02 采用记录表内置session（一条记录一个值）
			if (OnShop1Change != null)
			{
				OnShop1Change(Shop1);
			}
		}
		get
		{
			return shop1;
		}
	}
	public string Shop2
	{
		set
		{
			tempvalue = shop2;
			if (tempvalue == null) tempvalue = "0";
			shop2 = value;
			DB.Set_Session("shop2", shop2);                                              //用于当前操作的决策总数量
			DB.Set_Session("shop2" + "@" + DB.GateYear(), shop2);        // V2.02 采用记录表内置session（一条记录一个值）
			if (OnShop2Change != null)
			{
				OnShop2Change(Shop2);
			}
		}
		get
		{
			return shop2;
		}
	}
	public string Shop3
	{
		set
		{
			tempvalue = shop3;
			if (tempvalue == null) tempvalue = "0";
			shop3 = value;
			DB.Set_Session("shop3", shop3);                                              //用于当前操作的决策总数量
			DB.Set_Session("shop3" + "@" + DB.GateYear(), shop3);        // V2.02 采用记录表内置session（一条记录一个值）
			if (OnShop3Change != null)
			{
				OnShop3Change(Shop3);
			}
		}
		get
		{
			return shop3;
		}
	}

	/// <summary>
	/// Production-1 total, saved under both session keys and independent of Make1Add.
	/// </summary>
	public string Make1
	{
		set
		{
			tempvalue = make1;
			if (tempvalue == null) tempvalue = "0";
			make1 = value;
			DB.Set_Session("make1", make1);							//用于当前操作的决策总数量
			DB.Set_Session("make1" + "@" + DB.GateYear(), make1);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnMake1Change != null)
			{
				OnMake1Change(Make1);
			}
		}
		get
		{
			return make1;
		}
	}
	public string Make2
	{
		set
		{
			tempvalue = make2;
			if (tempvalue == null) tempvalue = "0";
			make2 = value;
			DB.Set_Session("make2", make2);							//用于当前操作的决策总数量
			DB.Set_Session("make2" + "@" + DB.GateYear(), make2);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnMake2Change != null)
			{
				OnMake2Change(Make2);
			}
		}
		get
		{
			return make2;
		}
	}
	public string Make3
	{
		set
		{
			tempvalue = make3;
			if (tempvalue == null) tempvalue = "0";
			make3 = value;
			DB.Set_Session("make3", make3);							//用于当前操作的决策总数量
			DB.Set_Session("make3" + "@" + DB.GateYear(), make3);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnMake3Change != null)
			{
				OnMake3Change(Make3);
			}
		}
		get
		{
			return make3;
		}
	}

	/// <summary>
	/// Production-1 capacity value. It is stored and saved only, with no check against Make1 or
	/// Make1Add.
	/// </summary>
	public string MaxMake1
	{
		set
		{
			tempvalue = maxmake1;
			if (tempvalue == null) tempvalue = "0";
			maxmake1 = value;
			DB.Set_Session("maxmake1", maxmake1);							//用于当前操作的决策总数量
			DB.Set_Session("maxmake1" + "@" + DB.GateYear(), maxmake1);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnMaxMake1Change != null)
			{
				OnMaxMake1Change(MaxMake1);
			}
		}
		get
		{
			return maxmake1;
		}
	}
	public string MaxMake2
	{
		set
		{
			tempvalue = maxmake2;
			if (tempvalue == null) tempvalue = "0";
			maxmake2 = value;
			DB.Set_Session("maxmake2", maxmake2);							//用于当前操作的决策总数量
			DB.Set_Session("maxmake2" + "@" + DB.GateYear(), maxmake2);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnMaxMake2Change != null)
			{
				OnMaxMake2Change(MaxMake2);
			}
		}
		get
		{
			return maxmake2;
		}
	}
	public string MaxMake3
	{
		set
		{
			tempvalue = maxmake3;
			if (tempvalue == null) tempvalue = "0";
			maxmake3 = value;
			DB.Set_Session("maxmake3", maxmake3);							//用于当前操作的决策总数量
			DB.Set_Session("maxmake3" + "@" + DB.GateYear(), maxmake3);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnMaxMake3Change != null)
			{
				OnMaxMake3Change(MaxMake3);
			}
		}
		get
		{
			return maxmake3;
		}
	}

	/// <summary>
	/// Research-1 total, saved per session and per game year.
	/// </summary>
	public string Research1
	{
		set
		{
			tempvalue = research1;
			if (tempvalue == null) tempvalue = "0";
			research1 = value;
			DB.Set_Session("research1", research1);							//用于当前操作的决策总数量
			DB.Set_Session("research1" + "@" + DB.GateYear(), research1);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnResearch1Change != null)
			{
				OnResearch1Change(Research1);
			}
		}
		get
		{
			return research1;
		}
	}
	public string Research2
	{
		set
		{
			tempvalue = research2;
			if (tempvalue == null) tempvalue = "0";
			research2 = value;
			DB.Set_Session("research2", research2);							//用于当前操作的决策总数量
			DB.Set_Session("research2" + "@" + DB.GateYear(), research2);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnResearch2Change != null)
			{
				OnResearch2Change(Research2);
			}
		}
		get
		{
			return research2;
		}
	}
	public string Research3
	{
		set
		{
			tempvalue = research3;
			if (tempvalue == null) tempvalue = "0";
			research3 = value;
			DB.Set_Session("research3", research3);							//用于当前操作的决策总数量
			DB.Set_Session("research3" + "@" + DB.GateYear(), research3);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnResearch3Change != null)
			{
				OnResearch3Change(Research3);
			}
		}
		get
		{
			return research3;
		}
	}

	/// <summary>
	/// Setting the credit value also overwrites Creditnet with the same value.
	/// </summary>
	public string Credit
	{
		set
		{
			tempvalue = credit;
			if (tempvalue == null) tempvalue = "0";
			credit = value;
			DB.Set_Session("credit", credit);																//用于当前操作的决策总数量
			DB.Set_Session("credit" + "@" + DB.GateYear(), credit);							// V2.02 采用记录表内置session（一条记录一个值）
			// Because this runs before OnCreditChange, OnCreditnetChange handlers fire first and
			// both session pairs already hold the new value when OnCreditChange runs.
			Creditnet = credit;

			print("最新剩余的信用值是：" + credit);
			if (OnCreditChange != null)
			{
				OnCreditChange(Credit);
			}
		}
		get
		{
			return credit;
		}
	}

	/// <summary>
	/// Net credit. It can be set on its own, but each Credit assignment resets it to Credit.
	/// </summary>
	public string Creditnet
	{
		set
		{
			tempvalue = creditnet;
			if (tempvalue == null) tempvalue = "0";
			creditnet = value;
			DB.Set_Session("creditnet", creditnet);                                             //用于当前操作的决策总数量
			DB.Set_Session("creditnet" + "@" + DB.GateYear(), creditnet);			// V2.02 采用记录表内置session（一条记录一个值）

			print("最新剩余的信用值是：" + creditnet);
			if (OnCreditnetChange != null)
			{
				OnCreditnetChange(Creditnet);
			}
		}
		get
		{
			return creditnet;
		}
	}

	/// <summary>
	/// Starting money for the pricing setters, which compute Funds as Bankroll minus cost. It
	/// raises OnMoneyChange, not an event named after the property.
	/// </summary>
	public string Bankroll
	{
		set
		{
			tempvalue = bankroll;
			if (tempvalue == null) tempvalue = "0";
			// Double quotes are stripped, so a JSON-style value "\"5000\"" is stored as 5000. A
			// null value throws here, before anything is saved or raised.
			bankroll = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("bankroll", bankroll);															//用于当前操作的决策总数量
			DB.Set_Session("bankroll" + "@" + DB.GateYear(), bankroll);						// V2.02 采用记录表内置session（一条记录一个值）
			if (OnMoneyChange != null)
			{
				OnMoneyChange(Bankroll);
			}
		}
		get
		{
			return bankroll;
		}
	}

	/// <summary>
	/// Money left after the latest priced decision. Values set by the pricing setters contain group
	/// separators; quotes are removed the same way as in Bankroll.
	/// </summary>
	public string Funds
	{
		set
		{
			tempvalue = funds;
			if (tempvalue == null) tempvalue = "0";
			funds = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("funds", funds);						//用于当前操作的决策总数量
			DB.Set_Session("funds" + "@" + DB.GateYear(), funds);   // V2.02 采用记录表内置session（一条记录一个值）
			if (OnFundsChange != null)
			{
				OnFundsChange(Funds);
			}
		}
		get
		{
			return funds;
		}
	}

	/// <summary>
	/// Total space, stripped of quotes. It goes to the plain session key only, with no per-year
	/// copy.
	/// </summary>
	public string Space
	{
		set
		{
			tempvalue = space;
			if (tempvalue == null) tempvalue = "0";
			space = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("space", space);							//用于当前操作的决策总数量
			if (OnSpaceChange != null)
			{
				OnSpaceChange(Space);
			}
		}
		get
		{
			return space;
		}
	}

	public string SpaceNet
	{
		set
		{
			print("修改spacenet的数值:" + value);	//测试专用
			tempvalue = spacenet;
			if (tempvalue == null) tempvalue = "0";
			spacenet = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("spacenet", spacenet);							//用于当前操作的决策总数量
			if (OnSpaceNetChange != null)
			{
				OnSpaceNetChange(SpaceNet);
			}
		}
		get
		{
			return spacenet;
		}
	}

	/// <summary>
	/// Raw-material stock: it is quote-stripped and announced but not written to session.
	/// </summary>
	public string Raw
	{
		set
		{
			tempvalue = raw;
			if (tempvalue == null) tempvalue = "0";
			raw = value.Replace("\"", "").Replace("\"", "");
			if (OnRawChange != null)
			{
				OnRawChange(Raw);
			}
		}
		get
		{
			return raw;
		}
	}

	/// <summary>
	/// Net raw material, quote-stripped and saved to the plain session key only.
	/// </summary>
	public string RawNet
	{
		set
		{
			tempvalue = rawnet;
			if (tempvalue == null) tempvalue = "0";
			rawnet = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("rawnet", rawnet);							//用于当前操作的决策总数量
			if (OnRawNetChange != null)
			{
				OnRawNetChange(RawNet);
			}
		}
		get
		{
			return rawnet;
		}
	}

	/// <summary>
	/// Device-1 count, quote-stripped and saved to the plain session key only.
	/// </summary>
	public string Device1
	{
		set
		{
			tempvalue = device1;
			if (tempvalue == null) tempvalue = "0";
			device1 = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("device1", device1);							//用于当前操作的决策总数量
			if (OnDevice1Change != null)
			{
				OnDevice1Change(Device1);
			}
		}
		get
		{
			return device1;
		}
	}

	/// <summary>
	/// Device-2 count, handled like Device1. It is separate from PurchaseDevice2, which neither
	/// reads nor updates it.
	/// </summary>
	public string Device2
	{
		set
		{
			tempvalue = device2;
			if (tempvalue == null) tempvalue = "0";
			device2 = value.Replace("\"", "").Replace("\"", "");
			DB.Set_Session("device2", device2);							//用于当前操作的决策总数量
			if (OnDevice2Change != null)
			{
				OnDevice2Change(Device2);
			}
		}
		get
		{
			return device2;
		}
	}
	#endregion
}
