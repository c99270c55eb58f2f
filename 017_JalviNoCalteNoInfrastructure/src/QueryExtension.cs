/*
 * Extension methods that run a LINQ query to completion inside a read-uncommitted
 * TransactionScope, so the read can see uncommitted rows. Each method opens the scope and forces
 * execution with one LINQ operator. It then completes the scope and returns the materialized
 * result before the scope is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace JalviNo.CalteNo.Infrastructure
{
    /// <summary>
    /// query 扩展方法
    /// </summary>
    public static class QueryExtension
    {
        /// <summary>
        /// 以脏读的方式 List
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<T> ToListReadUncommitted<T>(this IQueryable<T> query)
        {
            // Required joins any ambient transaction. If that transaction has a different
            // isolation level, creating this scope throws instead of changing the level.
            using (TransactionScope transaction = new TransactionScope(
                    TransactionScopeOption.Required,
                    new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                // ToList forces execution here. If the IQueryable itself were returned, it would
                // run later, outside the scope and its isolation level.
                List<T> result = query.ToList();
                // Completing the scope before disposal keeps it from aborting an ambient
                // transaction it joined.
                transaction.Complete();
                return result;
            }
        }

        /// <summary>
        /// 以脏读的方式 First
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <returns></returns>
        public static T FirstReadUncommitted<T>(this IQueryable<T> query)
        {
            using (TransactionScope transaction = new TransactionScope(
                  TransactionScopeOption.Required,
                  new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                // An empty query yields default(T), such as null for reference types, rather than
                // throwing as First would.
                T result = query.FirstOrDefault();
                transaction.Complete();
                return result;
            }
        }

        /// <summary>
        /// 以脏读的方式 Count
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <returns></returns>
        public static int CountReadUncommitted<T>(this IQueryable<T> query)
        {
            using (TransactionScope transaction = new TransactionScope(
                 TransactionScopeOption.Required,
                 new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                // Count runs through the query provider at once, so the count is taken under the
                // read-uncommitted level.
                int result = query.Count();
                transaction.Complete();
                return result;
            }
        }
    }
}
