/*
 * Translates filter operations between an enum form and short text tokens for AutoMapper, and maps
 * a list of postings one element at a time. The two resolvers are inverses: each of the ten enum
 * cases has exactly one token, and mapping a value to its token and back yields the same value.
 * Any unlisted value, in either direction, throws rather than falling back.
 */
using System;
using System.Collections.Generic;
using System.Web;
using AutoMapper;
using IxtaVik.DataView;
using Models = NorteNix.Models;
using DradaVel;

namespace IxvaLia.TelneZa {
    public class ModelOperationResolver : IValueResolver<FilterField, Models.FilterField, string> {
        /// <summary>
        /// Only the Operation field of the source is read; destination and destMember are ignored,
        /// so the result depends on nothing else. For example GREATER_THEN_OR_EQUAL yields "&gt;=".
        /// </summary>
        public string Resolve(FilterField source, Models.FilterField destination, string destMember, ResolutionContext context) {
            switch (source.Operation) {
                case FilterOperation.EQUAL:
                    return "=";
                case FilterOperation.NOT_EQUAL:
                    return "!=";
                case FilterOperation.GREATER_THEN:
                    return ">";
                case FilterOperation.GREATER_THEN_OR_EQUAL:
                    return ">=";
                case FilterOperation.LESS_THEN:
                    return "<";
                case FilterOperation.LESS_THEN_OR_EQUAL:
                    return "<=";
                case FilterOperation.STARTS_WITH:
                    return "starts-with";
                case FilterOperation.ENDS_WITH:
                    return "ends-with";
                case FilterOperation.IN:
                    return "in";
                case FilterOperation.EMPTY:
                    return "empty";
                default:
                    throw new Exception("Unknown operation: " + source.Operation);
            }
        }
    }

    public class DataViewOperationResolver : IValueResolver<Models.FilterField, FilterField, FilterOperation> {
        /// <summary>
        /// Matching is exact and case-sensitive, so "&gt;= " or "IN" reach the default and throw; a
        /// null operation also lands in default.
        /// </summary>
        public FilterOperation Resolve(Models.FilterField source, FilterField destination, FilterOperation destMember, ResolutionContext context) {
            switch (source.operation) {
                case "=":
                    return FilterOperation.EQUAL;
                case "!=":
                    return FilterOperation.NOT_EQUAL;
                case ">":
                    return FilterOperation.GREATER_THEN;
                case ">=":
                    return FilterOperation.GREATER_THEN_OR_EQUAL;
                case "<":
                    return FilterOperation.LESS_THEN;
                case "<=":
                    return FilterOperation.LESS_THEN_OR_EQUAL;
                case "starts-with":
                    return FilterOperation.STARTS_WITH;
                case "ends-with":
                    return FilterOperation.ENDS_WITH;
                case "in":
                    return FilterOperation.IN;
                case "empty":
                    return FilterOperation.EMPTY;
                default:
                    throw new Exception("Unknown operation: " + source.operation);
            }
        }
    }

    public class TransactionModelToTransactionTypeConverter : ITypeConverter<List<Models.Posting>, List<DradaVel.Posting>> {
        /// <summary>
        /// The passed destination is not used; a fresh DataRowList is filled in source order, so an
        /// empty source returns an empty list. Each element goes through the static Mapper, which
        /// must already hold a Models.Posting to DradaVel.Posting map.
        /// </summary>
        public List<DradaVel.Posting> Convert(List<Models.Posting> source, List<DradaVel.Posting> destination, ResolutionContext context) {
            var result = new DataRowList<DradaVel.Posting>();
            foreach(var posting in source) {
                result.Add(Mapper.Map<Models.Posting, DradaVel.Posting>(posting));
            }
            return result;
        }
    }
}
