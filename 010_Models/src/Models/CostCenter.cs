/*
 * Describes a cost center with validation rules on code and name, plus CostCenterMethod rows that
 * link a master id and a child id with a percentage.
 */
namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class CostCenter
    {

        public CostCenter()
        {
            id = -1;
            isGroup = false;
            isProject = false;
            isInactive = false;
            // The chained assignment sets both dates to DateTime.MinValue in one statement;
            // parentId and groupId, unlike id, keep the int default 0.
            startDate = endDate = DateTime.MinValue;
            methods = new List<CostCenterMethod>();
        }


        public int id { get; set; }

        /// <summary>
        /// Checked when DataAnnotations validation runs: code and name must be present and 1 to 16
        /// or 1 to 64 characters long, so an empty code or a 17-character code fails.
        /// </summary>
        [Required]
        [StringLength(16, MinimumLength = 1)]
        public string code { get; set; }

        [Required]
        [StringLength(64, MinimumLength = 1)]
        public string name { get; set; }
        public string comment { get; set; }
        public bool isGroup { get; set; }

        public bool isProject { get; set; }

        public bool isInactive { get; set; }

        public DateTime startDate { get; set; }

        public DateTime endDate { get; set; }

        public int parentId { get; set; }

        public int groupId { get; set; }

        public List<CostCenterMethod> methods { get; set; }
    }

    public class CostCenterMethod
    {

        public CostCenterMethod()
        {
            masterFid = -1;
            childFid = -1;
        }

        public int masterFid { get; set; }
        public int childFid { get; set; }
        public decimal percentage { get; set; }
    }
}
