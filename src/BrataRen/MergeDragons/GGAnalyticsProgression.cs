/*
 * Declares five string constants for visible, click, purchase success, purchase failure and
 * expired states; the class holds no other behaviour.
 */
using UnityEngine;
using BrataRen.Framework.Services.Analytics;

namespace BrataRen.MergeDragons
{
    public class GGAnalyticsProgression
    {
        public const string VISIBLE = "visible";
        public const string CLICK = "click";
        public const string PURCHASE_SUCCESS = "purchase_success";
        public const string EXPIRED = "expired";
        public const string PURCHASE_FAIL = "purchase_fail";
    }
}
