using System;
using System.Collections.Generic;

namespace IxtaVik {
	/// <summary>
	/// Обработчик исключений, обработкой которых занимается непосредственно сам запрос.
	/// </summary>
	public class TzQueryExceptionHandler {
		/// <summary>
		/// Вызывается при обработке инициализации запроса
		/// </summary>
		/// <param name="query">запрос</param>
		public virtual void OnInit(TzQuery query) {
		}
		/// <summary>
		/// Вызывается при возникновении исключения
		/// </summary>
		/// <param name="query">запрос</param>
		/// <param name="exception">исключение</param>
		/// <returns>False - чтобы не обрабатывать</returns>
		public virtual bool OnException(TzQuery query, Exception exception) {
			return false;
		}
	}
	/// <summary>
	/// Повтор запроса без использования памяти при OutOfMemory 
	/// </summary>
	public class TzQueryOutOfMemoryHandler : TzQueryExceptionHandler {
		/// <summary>
		/// Уже был OutOfMemory
		/// </summary>
		public static bool IsActive;
		/// <summary>
		/// Сброс запомненных команд
		/// </summary>
		public virtual void Reset() {
			_hash.Clear();
		}
		public override void OnInit(TzQuery query) {
			base.OnInit(query);
			if(query.RetryOnError) {
				query.UseMemory = false;
				return;
			}
			if(!IsActive || query.QueryType != TzQueryType.QUERY)
				return;
			if(query.UseMemory && _hash.Contains(query.Cmd)) {
				query.UseMemory = false;
			}
		}
		public override bool OnException(TzQuery query, Exception exception) {
			if(exception is OutOfMemoryException) {
				if(!IsActive) {
					IsActive = true;
				}
				if(!query.UseMemory)
					return false;
				query.UseMemory = false;
				query.RetryOnError = true;
				if(!_hash.Contains(query.Cmd))
					_hash.Add(query.Cmd);
				return true;
			}
			return base.OnException(query, exception);
		}
		HashSet<TzCommand> _hash = new HashSet<TzCommand>();
	}
}
