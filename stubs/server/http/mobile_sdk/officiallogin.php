{"uid":"100001","is_success":"1","msg":""}
