namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous
{
    /// <summary>
    /// The ObbeZo Payment service API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITransactionsAnonymousClient
    {
        /// <summary>Start the process of performing a debt payment, such as debt-recovery.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartSettleDebtTransactionAsync(System.Guid xbot, Transaction transaction);

        /// <summary>Start the process of performing a debt payment, such as debt-recovery.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartSettleDebtTransactionAsync(System.Guid xbot, Transaction transaction, System.Threading.CancellationToken cancellationToken);

        /// <summary>Start the process of recharging the balance of an OV-chipkaart, by using the payment method indicated by xpm.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartRechargeBalanceTransactionAsync(System.Guid xbot, RechargeBalanceTransaction transaction);

        /// <summary>Start the process of recharging the balance of an OV-chipkaart, by using the payment method indicated by xpm.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartRechargeBalanceTransactionAsync(System.Guid xbot, RechargeBalanceTransaction transaction, System.Threading.CancellationToken cancellationToken);

        /// <summary>Start the process of buying OV-passes (anonymous OV-chipkaarten) for others or myself by using the payment method indicated by xpm</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartBuyOvPasTransactionAsync(BuyOvPasTransaction transaction);

        /// <summary>Start the process of buying OV-passes (anonymous OV-chipkaarten) for others or myself by using the payment method indicated by xpm</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartBuyOvPasTransactionAsync(BuyOvPasTransaction transaction, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Returns a list of iDeal issuers, from which one can be selected to start an iDeal transaction.
        /// 
        /// To be retrieved every time before an iDeal recharge, because these may vary in time.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<IdealIssuer>> GetIDealIssuersAsync();
        
        /// <summary>
        /// Returns a list of iDeal issuers, from which one can be selected to start an iDeal transaction.
        /// 
        /// To be retrieved every time before an iDeal recharge, because these may vary in time.
        /// </summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<IdealIssuer>> GetIDealIssuersAsync(System.Threading.CancellationToken cancellationToken);

        /// <summary>Start the process of validating an IBAN (a bank account number)</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartIbanValidationTransactionAsync(ValidateIbanTransaction transaction);

        /// <summary>Start the process of validating an IBAN (a bank account number)</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Uri> StartIbanValidationTransactionAsync(ValidateIbanTransaction transaction, System.Threading.CancellationToken cancellationToken);

        /// <summary>The endpoint will be hit by the webbrowser after the psp has finished processing and the &quot;back&quot; button was clicked in the browser.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TransactionDetails> GetTransactionAsync(System.Guid orderId, TransactionReason? transactionReason);

        /// <summary>The endpoint will be hit by the webbrowser after the psp has finished processing and the &quot;back&quot; button was clicked in the browser.</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TransactionDetails> GetTransactionAsync(System.Guid orderId, TransactionReason? transactionReason, System.Threading.CancellationToken cancellationToken);
        
        /// <summary>Checks whether it is possible to start a debt payment on the token with the presented [xbot]</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(System.Guid xbot);

        /// <summary>Checks whether it is possible to start a debt payment on the token with the presented [xbot]</summary>
        /// <returns>Success</returns>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(System.Guid xbot, System.Threading.CancellationToken cancellationToken);
    }
}
