/*
 * A COM-visible row for one node of a chart-of-accounts tree, keyed by an int ID. Map attributes
 * tie its scalar properties to column names, while MapHide properties hold links to the parent,
 * next, group and compare nodes, the COA, area and account, the child nodes and the counter
 * details, all kept out of mapping. Reset clears those links before the base reset, and Key or
 * InitKey identify a node by Type plus its current or initial code.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;
using System;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("0FF1BADF-C6D0-478E-83ED-B03AD9524907")]
	[ComVisible(true)]
	[Map("COATreeView")]
	public class COATreeView : TzDataRow<int>, ICOATreeView
	{
		#region Properties

		/// <summary>
		/// Overrides ID only to attach the coaTreeViewID column mapping; the value is still stored
		/// by the base class.
		/// </summary>
		[Map("coaTreeViewID")]		public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("coaFID")]				public int CoaFID { get; set; }
		[Map("accAreaFID")]			public int AccAreaFID { get; set; }
		[Map("accountFID")]			public int AccountFID { get; set; }
		[Map("balanceOrNominal")]	public bool BalanceOrNominal { get; set; }
		[Map("parentID")]			public int ParentID { get; set; }
		[Map("groupID")]			public int GroupID { get; set; }
		[Map("compareFID")]			public int CompareFID { get; set; }
		[Map("type")]				public int Type { get; set; }
		[Map("code")]				public string Code { get; set; }
		[Map("name")]				public string Name { get; set; }
		[Map("name2")]				public string Name2 { get; set; }
		[Map("remarks")]			public string Remarks { get; set; }
		/// <summary>
		/// Balance, BalanceCF and Budget have internal setters, so only code in this assembly fills
		/// them.
		/// </summary>
		[Map("balance")]			public decimal Balance { get; internal set; }
		[Map("balanceCF")]			public decimal BalanceCF { get; internal set; }
		[Map("budget")]				public decimal Budget { get; internal set; }
		[Map("isInvisible")]		public bool IsInvisible { get; set; }
		[Map("pageBefore")]			public bool PageBefore { get; set; }
		[Map("linesBefore")]		public int LinesBefore { get; set; }
		[Map("isCredit")]			public bool IsCredit { get; set; }
		[Map("interestFID")]		public int InterestFID { get; set; }
		[Map("liquidityGroupFID")]	public int LiquidityGroupFID { get; set; }
		[Map("depreciationFID")]	public int DepreciationFID { get; set; }
		[Map("capitalPartnerFID")]	public int CapitalPartnerFID { get; set; }
		[Map("privatePartnerFID")]	public int PrivatePartnerFID { get; set; }
		[Map("name2usage")]			public bool Name2Usage { get; set; }
		[Map("noAccBalance")]		public bool NoAccBalance { get; set; }

		[MapHide]
		public COATreeView Parent { get; internal set; }
		/// <summary>
		/// Each explicit interface member returns the concrete link typed as its COM interface, so
		/// one backing property serves both.
		/// </summary>
		[MapHide]
		ICOATreeView ICOATreeView.Parent { get { return this.Parent; } }

		[MapHide]
		public COATreeView Next { get; internal set; }

		[MapHide]
		ICOATreeView ICOATreeView.Next { get { return this.Next; } }

		[MapHide]
		public COATreeView Group { get; internal set; }

		[MapHide]
		ICOATreeView ICOATreeView.Group { get { return this.Group; } }

		[MapHide]
		public COATreeView Compare { get; internal set; }

		[MapHide]
		ICOATreeView ICOATreeView.Compare { get { return this.Compare; } }

		[MapHide]
		public COA COA { get; internal set; }

		[MapHide]
		ICOA ICOATreeView.COA { get { return this.COA; } }

		[MapHide]
		public AccountArea AccountArea { get; internal set; }

		[MapHide]
		IAccountArea ICOATreeView.AccountArea { get { return this.AccountArea; } }

		[MapHide]
		public Account Account { get; internal set; }

		[MapHide]
		IAccount ICOATreeView.Account { get { return this.Account; } }

		[MapHide]
		public List<COATreeView> Nodes { get; internal set; }
		
		[MapHide]
		IList ICOATreeView.Nodes { get { return this.Nodes;}}
		
        [MapHide]
		public List<CounterDetail> CounterDetails { get; internal set; }

		[MapHide]
		IList ICOATreeView.CounterDetails { get { return this.CounterDetails; } }
		
		[MapHide]
		public int Level { get; set; }

        /// <summary>
        /// Initial code read by InitKey; while it is null or empty, InitKey falls back to the
        /// current Code.
        /// </summary>
        protected string _initCode = String.Empty;

		[MapHide]
		internal string Key { get { return this.GetKey(this.Code); } }

		[MapHide]
		internal string InitKey
		{
			get 
			{
				string code = String.IsNullOrEmpty(_initCode) ? this.Code : _initCode;
				return this.GetKey(code); 
			}
		}

		/// <summary>
		/// Joins Type, a dot and a part chosen by Type: 6 uses the BalanceOrNominal flag (Type 6
		/// with true gives "6.True"), 7 uses Name, and any other type uses the given code unless
		/// the current Code is null or empty, in which case Name is used.
		/// </summary>
		private string GetKey(string code)
		{
			if(this.Type == 6)
				return this.Type.ToString() + "." + this.BalanceOrNominal.ToString();
			else if(this.Type == 7)
				return this.Type.ToString() + "." + this.Name;
			else
				return this.Type.ToString() + "." + (string.IsNullOrEmpty(this.Code) ? this.Name : code);
		}
		#endregion
		
		#region Methods
		
		public override void Reset()
		{
			this.Parent = null;
			this.Next = null;
			this.Group = null;
			this.Compare = null;
			// Fresh empty lists rather than null, so child nodes and counter details can be added
			// right after a reset.
			this.Nodes = new List<COATreeView>();
			this.CounterDetails = new List<CounterDetail>();
			_initCode = String.Empty;
			base.Reset();
		}

		internal override void Import(TzDataRow row)
		{
			// The base import runs first; the private initial code is then copied only when the
			// source row is also a COATreeView.
			base.Import(row);
			var view = row as COATreeView;
			if(view != null)
				_initCode = view._initCode;
		}
		
		public override string ToString()
		{
			return this.Code + " - " + this.Name;
		}
		#endregion
	}
}
